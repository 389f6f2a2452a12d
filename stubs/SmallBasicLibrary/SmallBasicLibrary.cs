// A stand-in for Small Basic's runtime library (SmallBasicLibrary.dll), which no package registry serves.
// It holds only the members that src/README.ME.cs calls, written from those calls: the text window is
// this process's console, the graphics window a Windows Forms form.
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

#pragma warning disable 660, 661
namespace Microsoft.SmallBasic.Library
{
    public delegate void SmallBasicCallback();

    // Small Basic's value: text underneath, read as a number where it is one, or as an array of "key=value;" pairs.
    public struct Primitive
    {
        private readonly string text;

        private Primitive(string text)
        {
            this.text = text;
        }

        public static implicit operator Primitive(string text)
        {
            return new Primitive(text);
        }

        public static implicit operator Primitive(int number)
        {
            return new Primitive(number.ToString(CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return text ?? "";
        }

        internal int ToInteger()
        {
            return (int)double.Parse(ToString(), CultureInfo.InvariantCulture);
        }

        private bool IsNumber(out double number)
        {
            return double.TryParse(ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        // Negative when a is less than b: as numbers when both are, else as text ignoring case.
        private static int Compare(Primitive a, Primitive b)
        {
            double x, y;
            if (a.IsNumber(out x) && b.IsNumber(out y))
            {
                return x.CompareTo(y);
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        private static Primitive Truth(bool value)
        {
            return value ? "True" : "False";
        }

        public static Primitive operator +(Primitive a, Primitive b)
        {
            double x, y;
            if (a.IsNumber(out x) && b.IsNumber(out y))
            {
                return (x + y).ToString(CultureInfo.InvariantCulture);
            }
            return a.ToString() + b.ToString();
        }

        public static Primitive operator ==(Primitive a, Primitive b)
        {
            return Truth(Compare(a, b) == 0);
        }

        public static Primitive operator !=(Primitive a, Primitive b)
        {
            return Truth(Compare(a, b) != 0);
        }

        public static Primitive operator >(Primitive a, Primitive b)
        {
            return Truth(Compare(a, b) > 0);
        }

        public static Primitive operator <(Primitive a, Primitive b)
        {
            return Truth(Compare(a, b) < 0);
        }

        public static bool ConvertToBoolean(Primitive value)
        {
            return string.Equals(value.ToString(), "true", StringComparison.OrdinalIgnoreCase);
        }

        // Whether a "key=value" pair of an array holds the index, ignoring case.
        private static bool HasKey(string pair, Primitive index)
        {
            int equals = pair.IndexOf('=');
            return equals > 0 && string.Equals(pair.Substring(0, equals), index.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public static Primitive GetArrayValue(Primitive array, Primitive index)
        {
            foreach (string pair in array.ToString().Split(';'))
            {
                if (HasKey(pair, index))
                {
                    return pair.Substring(pair.IndexOf('=') + 1);
                }
            }
            return "";
        }

        // The array with the value at the index, which goes to the end.
        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
        {
            StringBuilder result = new StringBuilder();
            foreach (string pair in array.ToString().Split(';'))
            {
                if (pair.IndexOf('=') > 0 && !HasKey(pair, index))
                {
                    result.Append(pair).Append(';');
                }
            }
            return result.Append(index.ToString()).Append('=').Append(value.ToString()).Append(';').ToString();
        }
    }

    public static class GraphicsWindow
    {
        internal static readonly Form Window = new Form { StartPosition = FormStartPosition.Manual };

        public static Primitive Title
        {
            set { Window.Text = value.ToString(); }
        }

        public static Primitive Width
        {
            set { Window.ClientSize = new Size(value.ToInteger(), Window.ClientSize.Height); }
        }

        public static Primitive Height
        {
            set { Window.ClientSize = new Size(Window.ClientSize.Width, value.ToInteger()); }
        }

        public static Primitive Left
        {
            set { Window.Left = value.ToInteger(); }
        }

        public static Primitive Top
        {
            set { Window.Top = value.ToInteger(); }
        }

        public static Primitive BackgroundColor
        {
            set { Window.BackColor = Color.FromName(value.ToString()); }
        }

        public static Primitive CanResize
        {
            set
            {
                bool resizable = Primitive.ConvertToBoolean(value);
                Window.FormBorderStyle = resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
                Window.MaximizeBox = resizable;
            }
        }

        public static void Show()
        {
            Window.Show();
        }

        public static void Hide()
        {
            Window.Hide();
        }

        public static void Clear()
        {
            Window.Controls.Clear();
        }

        public static void ShowMessage(Primitive text, Primitive title)
        {
            MessageBox.Show(text.ToString(), title.ToString());
        }
    }

    public static class Controls
    {
        private static int buttons;

        public static event SmallBasicCallback ButtonClicked;

        public static Primitive LastClickedButton { get; private set; }

        public static Primitive AddButton(Primitive caption, Primitive left, Primitive top)
        {
            buttons++;
            string name = "Button" + buttons.ToString(CultureInfo.InvariantCulture);
            Button button = new Button
            {
                Text = caption.ToString(),
                Location = new Point(left.ToInteger(), top.ToInteger()),
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            button.Click += delegate
            {
                LastClickedButton = name;
                if (ButtonClicked != null)
                {
                    ButtonClicked();
                }
            };
            GraphicsWindow.Window.Controls.Add(button);
            return name;
        }
    }

    public static class TextWindow
    {
        private static bool visible;

        public static void Show()
        {
            visible = true;
        }

        public static void Hide()
        {
            visible = false;
        }

        public static void Clear()
        {
            if (!Console.IsOutputRedirected)
            {
                Console.Clear();
            }
        }

        public static void Write(Primitive text)
        {
            Console.Write(text.ToString());
        }

        public static void WriteLine(Primitive text)
        {
            Console.WriteLine(text.ToString());
        }

        public static Primitive Read()
        {
            return Console.ReadLine() ?? "";
        }

        public static void PauseIfVisible()
        {
            if (visible)
            {
                Console.Read();
            }
        }
    }

    // Files and folders; the program writes paths with Windows' "\", which becomes this machine's separator.
    // Nothing throws: a failure returns "FAILED" (ReadLine: ""), as the program catches nothing.
    public static class File
    {
        private static string Local(Primitive path)
        {
            return path.ToString().Replace('\\', System.IO.Path.DirectorySeparatorChar);
        }

        private static Primitive Try(Action action)
        {
            try
            {
                action();
                return "SUCCESS";
            }
            catch (Exception)
            {
                return "FAILED";
            }
        }

        public static Primitive ReadLine(Primitive filePath, Primitive lineNumber)
        {
            try
            {
                string[] lines = System.IO.File.ReadAllLines(Local(filePath));
                int index = lineNumber.ToInteger() - 1;
                return index >= 0 && index < lines.Length ? lines[index] : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static Primitive WriteContents(Primitive filePath, Primitive contents)
        {
            return Try(() => System.IO.File.WriteAllText(Local(filePath), contents.ToString()));
        }

        public static Primitive GetDirectories(Primitive directoryPath)
        {
            try
            {
                Primitive array = "";
                string[] directories = System.IO.Directory.GetDirectories(Local(directoryPath));
                for (int i = 0; i < directories.Length; i++)
                {
                    array = Primitive.SetArrayValue(directories[i], array, i + 1);
                }
                return array;
            }
            catch (Exception)
            {
                return "FAILED";
            }
        }

        public static Primitive CreateDirectory(Primitive directoryPath)
        {
            return Try(() => System.IO.Directory.CreateDirectory(Local(directoryPath)));
        }

        public static Primitive DeleteDirectory(Primitive directoryPath)
        {
            return Try(() => System.IO.Directory.Delete(Local(directoryPath), true));
        }

        public static Primitive CopyFile(Primitive sourceFilePath, Primitive destinationFilePath)
        {
            string source = Local(sourceFilePath);
            string destination = Local(destinationFilePath);
            if (System.IO.Directory.Exists(destination))
            {
                destination = System.IO.Path.Combine(destination, System.IO.Path.GetFileName(source));
            }
            return Try(() => System.IO.File.Copy(source, destination, true));
        }
    }

    public static class Program
    {
        public static Primitive Directory
        {
            get { return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location); }
        }

        public static void End()
        {
            Environment.Exit(0);
        }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        public static void BeginProgram()
        {
            Application.EnableVisualStyles();
        }

        // Keeps the program alive while the graphics window is open, running its message loop so that clicks reach the program.
        public static void EndProgram()
        {
            Application.Run(Microsoft.SmallBasic.Library.GraphicsWindow.Window);
        }
    }
}
