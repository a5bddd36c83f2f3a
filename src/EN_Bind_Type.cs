public enum EN_BINDTYPE
{

    HASACCOUNTBIND = 0, //有账户绑定

        TOURISTBIND //游客账户
}
