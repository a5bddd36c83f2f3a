namespace FrameWork
{
    /// <summary>
    /// 版本类型：DefineConfig 的 [Define] VersionType（或 SDK 的 SDK_VERSION_TYPE）解析而来
    /// </summary>
    public enum VersionType
    {
        /// <summary>
        /// None is the zero value, so an unset VersionType reads as None.
        /// </summary>
        None,
        Debug,   // 开发版：打开日志
        Alpha,   // 测试版
        Cptest,  // 自动测试：自动登录、自动开火
        Release, // 正式版
    }
}
