/// <summary>
/// Result codes for claiming a benefit: 0 is success, 1 is a device limit, and negative codes mark
/// server errors, claim-count limits and unmet recharge conditions.
/// </summary>
public enum BenifitResult
{

    /**
     * 领取成功
     */
    Get_Success = 0,
    /**
     * 设备领取次数限制
     */
    Get_Device_Limit = 1,
    /**
     * 服务器错误(服务器没有对应的活动)
     */
    Get_Server_Error_1 = -1,
    /**
     * 服务器错误(服务器没有对应的优惠奖励)
     */
    Get_Server_Error_2 = -2,
    /**
     * 领取次数限制
     */
    Get_Times_Limit = -3,
    /**
     * 领取条件不满足（充值）
     */
    Get_Codition_Fail_1 = -4,
    /**
     * 服务器错误（存储领取信息失败）
     */
    Get_Server_Error_3 = -5,
    /**
     * 非新注册或老用户续充活动添加的领取时间到活动领取时间内时会收到改错误返回，领取条件不满足（充值）
     */
    Get_Codition_Fail_2 = -6
}
