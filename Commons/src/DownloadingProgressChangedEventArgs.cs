using System;

namespace Commons
{
    /// <summary>
    /// 文件下载状态参数
    /// </summary>
    public class DownloadingProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 文件长度
        /// </summary>
        public long length;

        /// <summary>
        /// 当前位置
        /// </summary>
        public long position;

        /// <summary>
        /// 已处理百分比
        /// </summary>
        public int percent;

        /// <summary>
        /// 处理速度
        /// </summary>
        public double speed;

        /// <summary>
        /// 回调用参数类
        /// </summary>
        public DownloadingProgressChangedEventArgs()
        {
        }
    }
}
