// Stand-in for UnityEngine.Debug: writes each message as a line to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // A null message logs as an empty line in this stub, where Unity logs the word Null.
            Write(message + "", "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message + "", "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message + "", "", LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        static void Write(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine(condition);
            if (stackTrace.Length > 0)
                Console.Error.WriteLine(stackTrace);
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
