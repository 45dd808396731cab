namespace AlienHideout
{
    /// <summary>
    /// The start of the game.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the game.
        /// </summary>
        static void Main()
        {
            using (var game = new TemplateGame())
            {
                // The controller is attached before Run, so it is in place from the first update.
                XboxController.VirtualController.AttachFromEnvironment(game);
                game.Run();
            }
        }
    }
}
