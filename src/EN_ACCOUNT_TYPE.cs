public enum EN_ACCOUNT_TYPE
{

    None = -1,
    Account = 0, // 账户
    DeviceId = 1, // 设备
    Phone = 2, // 手机
    Oauth = 3, // 认证
    NickName = 4, // 昵称

}
