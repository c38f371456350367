extern alias Free;
extern alias Pro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nonosweeper.Tests
{
    /// <summary>
    /// A real MainForm of one edition, shown and driven through its own members, with the
    /// settings and best times in a temporary folder of the test run's own.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "nonosweeper-tests-" + Guid.NewGuid().ToString("N"));

        static Game()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
            Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
        }

        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool Failed
        {
            get { return Errors.Count > 0; }
        }

        /// <summary>
        /// Fails with the first exception that a handler or an answer threw inside the message loop.
        /// </summary>
        public static void ThrowErrors()
        {
            if (Errors.Count > 0)
            {
                Exception first = Errors[0];
                Errors.Clear();
                throw new Exception("Thrown in the message loop", first);
            }
        }

        /// <summary>
        /// Where the program keeps Nonosweeper.ini, hiscores.dat and LastURL.txt, in its own spelling.
        /// </summary>
        public static string DataFile(string name)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Nonosweeper\\" + name;
        }

        /// <summary>
        /// Forgets every setting and best time, as on a first start.
        /// </summary>
        public static void ClearData()
        {
            foreach (string name in new[] { "Nonosweeper.ini", "hiscores.dat", "LastURL.txt" })
                if (File.Exists(DataFile(name)))
                    File.Delete(DataFile(name));
        }

        public readonly Form Form;

        /// <summary>
        /// Starts "Free" (Nonosweeper) or "Pro" (Nonosweeper Pro).
        /// </summary>
        public Game(string edition, bool keepData = false)
        {
            if (!keepData)
                ClearData();
            Form = edition == "Free" ? (Form)new Free::Nonosweeper2011.MainForm() : new Pro::Nonosweeper2011.MainForm();
            Form.Show();
            Application.DoEvents();
        }

        public object this[string field]
        {
            get { return Get(Form, field); }
        }

        public dynamic Grid
        {
            get { return Get(Get(Form, "gamePanel"), "gridPanel"); }
        }

        public dynamic Status
        {
            get { return Get(Form, "statusPanel"); }
        }

        public ToolStripMenuItem Menu(string name)
        {
            return (ToolStripMenuItem)this[name];
        }

        public void Click(string menuItem)
        {
            Menu(menuItem).PerformClick();
        }

        public static object Get(object target, string member)
        {
            Type type = target.GetType();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(member, all);
                if (field != null)
                    return field.GetValue(target);
                PropertyInfo property = type.GetProperty(member, all);
                if (property != null)
                    return property.GetValue(target, null);
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        /// <summary>
        /// Plays the mouse on cell (x, y) of the board, as the player would.
        /// </summary>
        public void Mouse(MouseButtons button, int x, int y)
        {
            object grid = Grid;
            int cell = (int)Get(grid, "cell");
            int left = (int)Get(grid, "clueCols") * cell, top = (int)Get(grid, "clueRows") * cell;
            MethodInfo up = grid.GetType().GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            up.Invoke(grid, new object[] { new MouseEventArgs(button, 1, left + x * cell + cell / 2, top + y * cell + cell / 2, 0) });
        }

        /// <summary>
        /// The first cell, row by row, that is (or is not) a mine.
        /// </summary>
        public int[] Find(bool mine)
        {
            for (int y = 0; y < (int)Grid.YSize; y++)
                for (int x = 0; x < (int)Grid.XSize; x++)
                    if (IsMine(x, y) == mine)
                        return new[] { x, y };
            throw new InvalidOperationException("no such cell");
        }

        /// <summary>
        /// Flags every mine with the right button.
        /// </summary>
        public void FlagAllMines()
        {
            for (int y = 0; y < (int)Grid.YSize; y++)
                for (int x = 0; x < (int)Grid.XSize; x++)
                    if (IsMine(x, y))
                        Mouse(MouseButtons.Right, x, y);
        }

        /// <summary>
        /// The board as the player sees it now.
        /// </summary>
        public Bitmap Picture()
        {
            Control grid = (Control)Grid;
            Bitmap bitmap = new Bitmap(grid.Width, grid.Height);
            grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
            return bitmap;
        }

        public static bool SamePicture(Bitmap a, Bitmap b)
        {
            if (a.Size != b.Size)
                return false;
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        /// <summary>
        /// Lets the program's timers run until the condition holds (or a few seconds pass).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(condition(), "timed out");
        }

        public bool IsMine(int x, int y)
        {
            return ((bool[,])Get(Grid, "mine"))[x, y];
        }

        /// <summary>
        /// Opens every safe cell with the left button: wins the game on the board.
        /// </summary>
        public void OpenAllSafe()
        {
            for (int y = 0; y < (int)Grid.YSize; y++)
                for (int x = 0; x < (int)Grid.XSize; x++)
                    if (!IsMine(x, y) && Grid.displayBlock[x, y] != 2)
                        Mouse(MouseButtons.Left, x, y);
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                Form.Close();
                Form.Dispose();
            }
            Application.DoEvents();
            ThrowErrors();
        }
    }

    /// <summary>
    /// Answers the modal windows (dialogs and message boxes) that an action opens.
    /// </summary>
    public static class Modal
    {
        /// <summary>
        /// Runs the action; the modal windows it opens go, in order, to the answers, each of which
        /// must close its window. Returns a line for each window: its title, and a message box's text.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    open.Add(f);
                foreach (Form f in open)
                {
                    if (Game.Failed && f.Modal)
                        f.Close();
                    if (!f.Modal || !f.Visible || handled.Contains(f))
                        continue;
                    handled.Add(f);
                    seen.Add(Describe(f));
                    Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : Close;
                    Form form = f;
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            answer(form);
                        }
                        catch (Exception e)
                        {
                            Game.Errors.Add(e);
                        }
                    });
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
            Game.ThrowErrors();
            Assert.True(queue.Count == 0, "Fewer windows opened than expected: " + string.Join(" | ", seen));
            Assert.True(seen.Count == answers.Length, "More windows opened than expected: " + string.Join(" | ", seen));
            return seen;
        }

        public static void Close(Form form)
        {
            form.Close();
        }

        /// <summary>
        /// Clicks the dialog's button of that name.
        /// </summary>
        public static Action<Form> Press(string button)
        {
            return f => ((Button)Game.Get(f, button)).PerformClick();
        }

        /// <summary>
        /// Types the path into a file dialog's file name box and presses Save or Open.
        /// </summary>
        public static Action<Form> ChooseFile(string path)
        {
            return f =>
            {
                foreach (Control c in f.Controls)
                    if (c.GetType() == typeof(ComboBox) && !c.Text.Contains("*"))
                        c.Text = path;
                foreach (Control c in f.Controls)
                    if (c is Button && (c.Text == "Save" || c.Text == "Open"))
                        ((Button)c).PerformClick();
            };
        }

        private static string Describe(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text == null ? f.Text : f.Text + ": " + text.GetValue(f);
        }
    }
}
