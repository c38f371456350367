namespace Nonosweeper2011
{
    /// <summary>
    /// The five cell sizes of the board, smallest to largest, as GamePanel.BlockSize takes them.
    /// </summary>
    public static class NewBlockSize
    {
        public const int VerySmall = 0;
        public const int Small = 1;
        public const int Normal = 2;
        public const int Large = 3;
        public const int VeryLarge = 4;
    }
}
