public enum DragonNestType
{

    Private = 0, //个人

    Public = 1 //公共
}
