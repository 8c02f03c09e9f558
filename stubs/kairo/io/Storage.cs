// Stand-in for the framework's Storage (kairo.unity.io): the inner storage is the folder res/
// bundled next to the program; every other storage is the save folder.
using System;
using System.IO;

namespace kairo.unity.io
{
    public static class Storage
    {
        private const int INNER = 3;

        /// <summary>
        /// The whole file; a missing file throws. The one caller (LineupForm) passes false for the
        /// flag, which the stand-in does not use.
        /// </summary>
        public static byte[] Read(int storage, bool flag, string name)
        {
            string dir = storage == INNER ? Path.Combine(AppContext.BaseDirectory, "res") : Host.SaveDir;
            return File.ReadAllBytes(Path.Combine(dir, name));
        }
    }
}
