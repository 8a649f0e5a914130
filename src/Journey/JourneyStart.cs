using System;

namespace Journey
{
    class JourneyStart
    {
        const int ExitSuccess = 0;
        const int ExitFailure = 1;

        [STAThread]
        public static int Main()
        {
            // Run blocks until the window closes. Leaving the using block then disposes the window
            // and its graphics context.
            using (Game game = new Game())
            {
                // Run the game at 60 updates and 60 frames per second
                game.Run(60.0, 60.0);
            }

            return ExitSuccess;
        }
    }
}
