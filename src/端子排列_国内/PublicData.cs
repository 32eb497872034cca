namespace Eplan.EplAddin.Addin1.端子排列_国内
{
    /// <summary>
    /// 边
    /// </summary>
    public enum EnumSideName
    {
        /// <summary>
        /// 左边
        /// </summary>
        Left,
        /// <summary>
        /// 右边
        /// </summary>
        Right,
        /// <summary>
        /// 上交叉部分
        /// </summary>
        Cross1,
        /// <summary>
        /// 下交叉部分
        /// </summary>
        Cross2,
        /// <summary>
        /// 中交叉部分
        /// </summary>
        Cross3,
        /// <summary>
        /// 中交叉部分
        /// </summary>
        Cross4,
        /// <summary>
        /// 未放置的端子
        /// </summary>
        NotPlaced
    }
    
    /// <summary>
    /// 一个端子占用的大小
    /// </summary>
    public struct TerminalSize
    {
        /// <summary>
        /// 端子的宽度
        /// </summary>
        public double Width;
        /// <summary>
        /// 端子的高度
        /// </summary>
        public double Heigh;

    }




}
