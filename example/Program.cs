using System;
using System.Collections.Generic;
using System.Windows;

using MelviRix.Data.Core;

namespace MelviRix.Math.Example
{
    /// <summary>
    /// Example of the host's part: shows MathTagInfoSettingPanel in a window
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Start the example
        /// </summary>
        /// <param name="args">Path of the .math file to load and to save on OK, default is example.math</param>
        [STAThread]
        public static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : "example.math";
            MathCalculationEx calculator = new MathCalculationEx();

            // measured channels CH01 to CH03
            List<TagInfo> measTags = new List<TagInfo>();
            for (int i = 0; i < 3; i++)
            {
                string tagNo = string.Format("CH{0:D2}", i + 1);
                measTags.Add(new TagInfo()
                {
                    index = (short)i,
                    tagNo = tagNo,
                    devChNo = i + 1,
                    channelInfo = new ChannelInfo() { no = i + 1, tagNo = tagNo, unit = "V" },
                });
            }

            // A missing file gives a new setting.
            MathSetting setting;
            MathSetting.Load(path, out setting);

            Window window = new Window() { Title = "MelviRix.Math example", Width = 900, Height = 600 };
            MathTagInfoSettingPanel panel = new MathTagInfoSettingPanel();
            panel.Setup(calculator, measTags, setting, 0, 9999, 1000, 2000);
            panel.Dialog = window;
            panel.GetCursorEvent = (out long cursorA, out long cursorB) =>
            {
                cursorA = 3000;
                cursorB = 1500;
            };
            panel.OKClickEvent = () => setting.Save(path);
            window.Content = panel;

            new Application().Run(window);
        }
    }
}
