/*
 * Drives the FlashUpdate form in this process: a WinForms timer ticking every 50 ms answers each
 * other visible open form from per-caption answer queues or from FileAnswer, and reflection
 * helpers call the form's handlers and read or write its fields. Set Answer or FileAnswer before
 * the call that opens a dialog, because the timer only ticks while messages are pumped, as they
 * are during a modal dialog, DoEvents or WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FlashUpdateCortex;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real main form: calls its handlers and answers its dialogs by caption.
/// </summary>
public sealed class App : IDisposable
{
    public FlashUpdate Form;
    public readonly List<string> Seen = new List<string>();
    /// <summary>
    /// Each dialog of a caption takes one result from its queue; a missing or emptied queue answers
    /// OK.
    /// </summary>
    public readonly Dictionary<string, Queue<DialogResult>> Answers = new Dictionary<string, Queue<DialogResult>>();
    /// <summary>
    /// Typed into every file dialog while set and never cleared after use; null cancels file
    /// dialogs.
    /// </summary>
    public string FileAnswer;
    private readonly Timer timer = new Timer();

    public App(params string[] args)
    {
        timer.Interval = 50;
        timer.Tick += delegate { AnswerDialogs(); };
        timer.Start();
        Form = new FlashUpdate(args);
        Form.Show();
        Application.DoEvents();
    }

    public void Answer(string caption, params DialogResult[] results)
    {
        Answers[caption] = new Queue<DialogResult>(results);
    }

    private DialogResult Next(string caption)
    {
        Queue<DialogResult> q;
        // Example: Answer("Checksum", Yes, OK) answers the first Checksum dialog Yes, the second
        // OK, and any later one OK.
        return Answers.TryGetValue(caption, out q) && q.Count > 0 ? q.Dequeue() : DialogResult.OK;
    }

    private void AnswerDialogs()
    {
        // Copied with ToList because clicking or closing a dialog changes Application.OpenForms
        // during the loop.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (f == Form || !f.Visible)
                continue;
            lock (Seen) Seen.Add(f.Text);
            if (f is SwitchOffOn)
            {
                ((Button)f.Controls[Next(f.Text) == DialogResult.Yes ? "btnYes" : "btnNo"]).PerformClick();
                continue;
            }
            // File dialogs show up here as forms whose type name contains CommonDialog; the file
            // name box is the combo box on the same row as the "File name:" label.
            if (f.GetType().FullName.Contains("CommonDialog"))
            {
                Control[] all = f.Controls.Cast<Control>().ToArray();
                if (FileAnswer != null)
                {
                    int top = all.First(c => c is Label && c.Text == "File name:").Top;
                    all.OfType<ComboBox>().First(c => c.Top == top).Text = FileAnswer;
                    all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
                else
                    f.DialogResult = DialogResult.Cancel;
                continue;
            }
            DialogResult r = Next(f.Text);
            // Header_Info answered with OK is closed through its own button so its click handler
            // runs; any other answer only sets DialogResult, which closes a modal form.
            if (f is Header_Info && r == DialogResult.OK)
            {
                ((Button)f.Controls["btnOK"]).PerformClick();
                continue;
            }
            if (f.InvokeRequired)
                f.BeginInvoke((MethodInvoker)(() => f.DialogResult = r));
            else
                f.DialogResult = r;
        }
    }

    /// <summary>Waits while dialogs are answered, until the condition holds or the time is up.</summary>
    public bool WaitFor(Func<bool> condition, int ms = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        // The condition is checked once more after the deadline, so one met at the last moment
        // still counts.
        return condition();
    }

    private static MemberInfo Member(string name)
    {
        // Takes the first member of that name, instance or static, public or not; First throws
        // when no member has the name.
        return typeof(FlashUpdate).GetMember(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).First();
    }

    public object Call(string method, params object[] args)
    {
        try
        {
            return ((MethodInfo)Member(method)).Invoke(Form, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the handler's own exception, so tests see it instead of the reflection
            // wrapper.
            throw e.InnerException;
        }
    }

    public void Click(string handler)
    {
        Call(handler, null, EventArgs.Empty);
    }

    public T Get<T>(string field)
    {
        return (T)((FieldInfo)Member(field)).GetValue(Form);
    }

    public void Set(string field, object value)
    {
        ((FieldInfo)Member(field)).SetValue(Form, value);
    }

    public string Text(string control)
    {
        return Get<Control>(control).Text;
    }

    public bool Saw(string caption)
    {
        lock (Seen) return Seen.Contains(caption);
    }

    public void Dispose()
    {
        if (!Form.IsDisposed)
            Form.Close();
        Form.Dispose();
        timer.Stop();
        timer.Dispose();
        Environment.ExitCode = 0;
    }
}
