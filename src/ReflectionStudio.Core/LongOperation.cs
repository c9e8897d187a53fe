/*
 * Shows the wait cursor on an element and raises a start status from construction until Dispose,
 * so it fits a using block around slow work.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ReflectionStudio.Core.Events;

namespace ReflectionStudio.Controls
{
    /// <summary>
    /// 长时间操作: 等待光标和状态消息, 直到 Dispose
    /// </summary>
    public class LongOperation : IDisposable
    {
        private FrameworkElement element;
        private Cursor cursor;
        private string message;

        public LongOperation(FrameworkElement element, string message)
        {
            this.element = element;
            this.message = message;
            // The previous cursor is kept so Dispose restores whatever the element had, and
            // Dispose raises PROGRESS_END with the same message.
            cursor = element.Cursor;
            element.Cursor = Cursors.Wait;
            EventDispatcher.Instance.RaiseStatus(message, StatusEventType.PROGRESS_START);
        }

        public void Dispose()
        {
            element.Cursor = cursor;
            EventDispatcher.Instance.RaiseStatus(message, StatusEventType.PROGRESS_END);
        }
    }
}
