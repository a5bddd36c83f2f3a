public enum AccountType
{

    ANONYMOUS					= 0,

        REGISTERED 					= 1, //关联账户
        SINA_WEIBO 					= 2, //新浪微博
        QQ 							= 3, //qq登录
        QQ_WEIBO 					= 4, //腾讯微博
        ND91 						= 5, //91
        WEIXIN 						= 6, //微信

        TYPE1                       = 11, //摩点、豌豆荚等
        TYPE2                       = 12, //预留
        TYPE3                       = 13, //预留
        TYPE4                       = 14, //预留
        TYPE5                       = 15, //预留
        TYPE6                       = 16, //预留
        TYPE7                       = 17, //预留
        TYPE8                       = 18, //预留
        TYPE9                       = 19, //预留
        TYPE10                      = 20, //预留
    }
