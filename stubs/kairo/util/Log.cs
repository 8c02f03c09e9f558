// Stand-in for the framework's debug log (kairo.unity.util): lines go to standard error, so that
// standard output keeps only the host's screen texts and outside effects.
using System;

namespace kairo.unity.util
{
    public static class Log
    {
        public static void Info(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void Info(string message, Exception e)
        {
            Console.Error.WriteLine(e == null ? message : message + " " + e);
        }

        public static void Println(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
