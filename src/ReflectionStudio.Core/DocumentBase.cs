/*
 * A WPF user control for a report screen, with a Title and an empty SetUp that subclasses can
 * override to take their parameters.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    /// <summary>
    /// 报表画面的基类
    /// </summary>
    public class DocumentBase : UserControl
    {
        public string Title { get; set; }

        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}
