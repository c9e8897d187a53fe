/*
 * Builds the parameter dictionary from App.config, lets the YARNSTOCK screen's SetUp read it, then
 * runs a WPF window that shows the screen with a status line under it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OracleClient;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    /// <summary>
    /// 程序入口: 按 App.config 建立参数, 打开纱线总库存
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the main thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection(ConfigurationManager.ConnectionStrings["OracleDB"].ConnectionString);
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["Company"] = ConfigurationManager.AppSettings["Company"];
            dicParamater["ExcelFile"] = ConfigurationManager.AppSettings["ExcelFile"];

            YARNSTOCK document = new YARNSTOCK();
            document.SetUp(dicParamater);

            TextBlock status = new TextBlock();
            // Each start or end message overwrites the text; subscribing before Run lets every
            // status raised during the session appear.
            EventDispatcher.Instance.StatusChanged += (message, type) => status.Text = message;
            DockPanel panel = new DockPanel();
            // status is added first and docked at the bottom, so document, the last child, fills
            // the remaining space because LastChildFill is on by default.
            DockPanel.SetDock(status, Dock.Bottom);
            panel.Children.Add(status);
            panel.Children.Add(document);
            new Application().Run(new Window { Title = document.Title, Content = panel });
        }
    }
}
