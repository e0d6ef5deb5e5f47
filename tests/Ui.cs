using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    // Reaches a form's controls the way its code names them, clicks its buttons, and answers its message boxes.
    static class Ui
    {
        public static T Get<T>(object form, string name)
        {
            // Controls are fields named as in the form's code. An unknown name makes GetField
            // return null and the call throw.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        // Raises one of a control's events (OnClick, OnDoubleClick, OnValidating ...) as Windows Forms does.
        public static void Raise(Control control, string onEvent, EventArgs args)
        {
            // The On... methods are protected on Control, hence the nonpublic lookup.
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }

        // Clicks as a user would, on whichever tab page the button stands.
        public static void Click(object form, string button)
        {
            Raise(Get<Button>(form, button), "OnClick", EventArgs.Empty);
            // Handles queued messages so the click's effects are complete before the next step.
            Application.DoEvents();
        }

        // Runs the action; each modal form it opens is handed to onModal, which answers it.
        public static void Modal(Action action, Action<Form> onModal)
        {
            // A modal dialog runs its own message loop inside action, and the timer ticks there
            // every 50 ms to find it.
            Timer timer = new Timer { Interval = 50 };
            List<Form> seen = new List<Form>();
            Exception failure = null;
            timer.Tick += delegate
            {
                // Copied because answering closes forms, which changes OpenForms during the loop.
                foreach (Form open in new List<Form>(OpenForms()))
                {
                    // seen keeps a dialog still visible on a later tick from being answered twice.
                    if (open.Modal && open.Visible && !seen.Contains(open))
                    {
                        seen.Add(open);
                        try
                        {
                            onModal(open);
                        }
                        catch (Exception exception)
                        {
                            // Only the first failure is kept. Cancelling closes the dialog so
                            // action returns instead of hanging, and the failure is rethrown
                            // after.
                            failure = failure ?? exception;
                            open.DialogResult = DialogResult.Cancel;
                        }
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
                throw failure;
        }

        // Runs the action; each message box it opens is read and answered with the given button.
        public static List<string> Answering(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            Modal(action, box =>
            {
                // The text is read from the message box form's private msgbox_text field.
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                box.DialogResult = answer;
            });
            return texts;
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }
    }
}
