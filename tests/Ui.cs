/*
 * Runs an action while a 50 ms WinForms timer closes each visible MessageBoxForm with the chosen
 * answer, recording "caption: message" in the order the boxes appear. Ticks run on the UI thread,
 * so they fire while the action pumps messages, for instance inside a modal box's loop.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Workbench.Tests
{
    /// <summary>
    /// Answers the modal message boxes that the program shows while a test runs, and keeps their texts.
    /// </summary>
    public static class Ui
    {
        public static List<string> Boxes(Action action, DialogResult answer = DialogResult.OK)
        {
            // Every box gets the same answer.
            return Boxes(action, text => answer);
        }

        /// <summary>Answers each box by its text ("caption: message").</summary>
        public static List<string> Boxes(Action action, Func<string, DialogResult> answer)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The list is copied because closing a form changes Application.OpenForms during
                // enumeration.
                foreach (Form f in new List<Form>(GetOpenForms()))
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
                    // If msgbox_text is missing, the null value concatenates as empty, leaving
                    // just the caption.
                    var field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(f.Text + ": " + field?.GetValue(f));
                    f.DialogResult = answer(texts[texts.Count - 1]);
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }
    }
}
