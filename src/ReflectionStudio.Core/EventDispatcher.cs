/*
 * One shared instance passes status messages, each marked as a start or an end, to the
 * StatusChanged subscribers.
 */
using System;

namespace ReflectionStudio.Core.Events
{
    public enum StatusEventType
    {
        PROGRESS_START,
        PROGRESS_END
    }

    /// <summary>
    /// 状态消息的分发
    /// </summary>
    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public event Action<string, StatusEventType> StatusChanged;

        public void RaiseStatus(string message, StatusEventType type)
        {
            // The delegate is copied before the null check, so an unsubscribe in between can't
            // break the call; with no subscribers the message is dropped.
            Action<string, StatusEventType> handler = StatusChanged;
            if (handler != null)
                handler(message, type);
        }
    }
}
