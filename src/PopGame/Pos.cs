/*
 * A board coordinate struct whose comparison operators test a Pos against one integer by applying
 * the test to both x and y. Two delegate types test pieces alone or relative to another piece.
 */
namespace PopGame
{
    /// <summary>
    /// 棋盘坐标：x 为列，y 为行（从下往上，7 为棋盘上方的出生行）
    /// </summary>
    public struct Pos
    {
        public int x;
        public int y;

        public Pos(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// 两个坐标都小于n（在n×n的棋盘里）
        /// </summary>
        public static bool operator <(Pos p, int n)
        {
            return p.x < n && p.y < n;
        }

        public static bool operator >(Pos p, int n)
        {
            // This is not the opposite of <. For example, (3, 9) against 7 is neither < nor >,
            // because each operator needs both coordinates to pass.
            return p.x > n && p.y > n;
        }

        /// <summary>
        /// 两个坐标都等于n，如 NONECATCH(14,14) 表示没有接收位置
        /// </summary>
        public static bool operator ==(Pos p, int n)
        {
            return p.x == n && p.y == n;
        }

        public static bool operator !=(Pos p, int n)
        {
            // True as soon as either coordinate differs, so (14, 0) != 14.
            return !(p == n);
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", x, y);
        }
    }

    /// <summary>
    /// 检查单个棋子是否符合条件
    /// </summary>
    public delegate bool CheckInSinglePop(SinglePop pop);

    /// <summary>
    /// 检查棋子相对于另一个棋子是否符合条件
    /// </summary>
    public delegate bool CheckInTwoPop(SinglePop self, SinglePop pop);
}
