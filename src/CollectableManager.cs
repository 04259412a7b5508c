    /// <summary>
    /// The pickup counts, static so they outlive a reload. CC keeps them per checkpoint: row 0 is
    /// the level's start and rows 1 to 4 the checkpoints; column 0 is health, column 1 slow-down.
    /// </summary>
    public static class CollectableManager
    {
        public static int totalHealthCount = 0;
        public static int totalSlowDownCount = 0;

        public static int[,] CC = new int[5, 2];
    }
