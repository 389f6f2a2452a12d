using System;
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

 
// This file contains the _SmallBasicProgram class, which is a translation of the original Small Basic source code
internal sealed class _SmallBasicProgram
{
    #region Variable Fields
    
    // Variables accessible from all subs
    private static Primitive path;
    private static Primitive versionsupported;
    private static Primitive version;
    private static Primitive updatedversion;
    private static Primitive name;
    private static Primitive lines;
    private static Primitive butexit;
    private static Primitive butpublish;
    private static Primitive butrunfix;
    private static Primitive butnew;
    private static Primitive butopen;
    private static Primitive lastbutton;
    #endregion
    
    /// <summary>
    /// Entry point. It reads the supported version, asks which project under repos to open, and
    /// shows the menu that fits that project's settings flag.
    /// </summary>
    internal static void _Main()
    {
        SmallBasicApplication.BeginProgram(); 
        GraphicsWindow.Show();
        GraphicsWindow.Height = 200;
        GraphicsWindow.Width = 250;
        GraphicsWindow.CanResize = "false";
        GraphicsWindow.Title = "PGL Setting Version 1";
        GraphicsWindow.Left = 650;
        GraphicsWindow.Top = 350;
        GraphicsWindow.BackgroundColor = "lightblue";
        path = Program.Directory;
        // Only the first line of version.data is read. Its value is compared against the built-in
        // version below.
        versionsupported = File.ReadLine((path + "\\client\\version\\version.data"), 1);
        version = 1;
        updatedversion = Primitive.GetArrayValue(versionsupported, 0);
        TextWindow.Show();
        TextWindow.Clear();
        TextWindow.WriteLine(File.GetDirectories((path + "\\repos")));
        TextWindow.WriteLine("Keep Blank If You Need To Make A File...");
        TextWindow.Write("What File Would You Like To Open...");
        name = TextWindow.Read();
        TextWindow.Hide();
        if (Primitive.ConvertToBoolean(name == "")) {
            noopen();
        }
        else {
            // Only the first line of settings.data is read. That line is the project's flag, and
            // the branches below depend on it.
            lines = File.ReadLine((((path + "\\repos\\") + name) + "\\data\\settings.data"), 1);
            GraphicsWindow.Title = ("PGL Setting Version 1 |" + " Editting " + name);
            // A flag of "true" is written by Publish. It locks the project, so only the reduced
            // menu with Exit, File Fixer and Open is offered.
            if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(lines, 0) == "true")) {
                GraphicsWindow.Hide();
                GraphicsWindow.ShowMessage("You Don't Have Permission To Use This Program. You Can Still Use The File Fixer Instead.", "Permission Low Level");
                simplemenu();
            }
            else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(lines, 0) == "false")) {
                // The built-in version is 1, so a supported value of 2 shows the warning. The main
                // menu opens either way.
                if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(versionsupported, 0) > version)) {
                    GraphicsWindow.ShowMessage(((((("You Are Using Version " + version) + " Of The Settings Manager. The Current Reccommended Is ") + updatedversion) + ". Please Update The Settings Manager")), "Outdated Client Warrning");
                }
                mainmenu();
            }
            else {
                // Any flag other than "true" or "false" is rewritten as "false", and the program
                // ends without showing a menu.
                GraphicsWindow.Hide();
                GraphicsWindow.ShowMessage("Unable To Read Project Settings. Running File Fixer", "Error");
                lines = Primitive.SetArrayValue("false", lines, 0);
                File.WriteContents((((path + "\\repos\\") + name) + "\\data\\settings.data"), lines);
                GraphicsWindow.ShowMessage("Successfully Fixed File. Now Exitting Program", "FileFixer");
                Program.End();
            }
        }
        // Clicks on every menu's buttons go to getbutton. It tells them apart by the button names
        // saved when each menu was built.
        Controls.ButtonClicked += getbutton;
        // The text window was hidden above, so this call does not wait.
        TextWindow.PauseIfVisible();
        SmallBasicApplication.EndProgram();
    }

    internal static void mainmenu()
    {
        butexit = Controls.AddButton("Exit", 220, 180);
        butpublish = Controls.AddButton("Publish", 10, 180);
        butrunfix = Controls.AddButton("Run The File Fixer", 10, 10);
        butnew = Controls.AddButton("New Project", 10, 50);
        butopen = Controls.AddButton("Open", 200, 10);
    }

    internal static void simplemenu()
    {
        // The window was hidden before the permission message, so it has to be shown again before
        // the buttons appear.
        GraphicsWindow.Show();
        butexit = Controls.AddButton("Exit", 220, 180);
        butrunfix = Controls.AddButton("Run The File Fixer", 10, 180);
        butopen = Controls.AddButton("Open", 200, 10);
    }

    internal static void noopen()
    {
        butrunfix = Controls.AddButton("Run The File Fixer", 10, 10);
        butnew = Controls.AddButton("New Project", 10, 50);
        butopen = Controls.AddButton("Open", 200, 10);
    }

    /// <summary>
    /// The clicked button's name is compared with the saved names. A name left over from an earlier
    /// menu still matches its old action.
    /// </summary>
    internal static void getbutton()
    {
        lastbutton = Controls.LastClickedButton;
        if (Primitive.ConvertToBoolean(lastbutton == butexit)) {
            Program.End();
        }
        else if (Primitive.ConvertToBoolean(lastbutton == butrunfix)) {
            // Resetting the flag to "false" unlocks the full main menu the next time this project
            // is opened.
            lines = Primitive.SetArrayValue("false", lines, 0);
            File.WriteContents((((path + "\\repos\\") + name) + "\\data\\settings.data"), lines);
            GraphicsWindow.ShowMessage("Successfully Fixed Files.", "FileFixer");
        }
        else if (Primitive.ConvertToBoolean(lastbutton == butpublish)) {
            // Setting the flag to "true" locks the project. Later opens get only the reduced menu.
            lines = Primitive.SetArrayValue("true", lines, 0);
            File.WriteContents((((path + "\\repos\\") + name) + "\\data\\settings.data"), lines);
            GraphicsWindow.ShowMessage((((("Ouput Location " + path) + "\\repos\\") + name) + "\\ Your Project Has Automatically Been Named Small Basic 3D Engine.exe"), "Publisher");
        }
        else if (Primitive.ConvertToBoolean(lastbutton == butnew)) {
            TextWindow.Show();
            TextWindow.Clear();
            TextWindow.Write("Please Name Your Game...");
            name = TextWindow.Read();
            // An empty name is refused. Any result other than "FAILED" is treated as an existing
            // project folder, so that name is refused as well.
            if (Primitive.ConvertToBoolean(name == "") || Primitive.ConvertToBoolean(File.GetDirectories(((path + "\\repos\\") + name)) != "FAILED")) {
                TextWindow.Hide();
                GraphicsWindow.ShowMessage("Please Give Your Game A New Name", "Builder");
                return;
            }
            File.DeleteDirectory((((path + "\\repos\\") + name)));
            File.CreateDirectory((((path + "\\repos\\") + name)));
            File.CopyFile((path + "\\client\\version"), (path + "\\Output"));
            // The data and Legal folders must exist before settings.data and README.ME are copied
            // into them.
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\data"));
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\data\\Legal"));
            File.CopyFile((path + "\\data\\settings.data"), (((path + "\\repos\\") + name) + "\\data"));
            File.CopyFile((path + "\\data\\legal\\README.ME"), (((path + "\\repos\\") + name) + "\\data\\Legal"));
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\PGL.config"));
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\PGL.config\\Settings"));
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\Sample"));
            File.CreateDirectory((((path + "\\repos\\") + name) + "\\Small Basic 3D Engine"));
            // The engine files go into the project folder itself, next to the data and config
            // folders.
            File.CopyFile((path + "\\engine\\Small Basic 3D Engine.exe - Shortcut"), (path + "\\repos\\") + name);
            File.CopyFile((path + "\\engine\\PGL.config\\Build.data"), (((path + "\\repos\\") + name) + "\\PGL.config"));
            File.CopyFile((path + "\\engine\\Small Basic 3D Engine.pdb"), (path + "\\repos\\") + name);
            File.CopyFile((path + "\\engine\\Small Basic 3D Engine.sb"), (path + "\\repos\\") + name);
            File.CopyFile((path + "\\engine\\SmallBasicLibrary.dll"), (path + "\\repos\\") + name);
            File.CopyFile((path + "\\engine\\Small Basic 3D Engine.exe"), (path + "\\repos\\") + name);
            GraphicsWindow.ShowMessage((("New Project Made | Output " + path) + "\\repos\\") + name, "Builder");
            TextWindow.Hide();
        }
        else if (Primitive.ConvertToBoolean(lastbutton == butopen)) {
            // Clearing the window removes the previous menu's buttons before the next menu adds
            // its own.
            GraphicsWindow.Clear();
            TextWindow.Show();
            TextWindow.Clear();
            TextWindow.Write("Please Name Your Game...");
            name = TextWindow.Read();
            TextWindow.Hide();
            // An empty name falls back to the menu without Publish and Exit, as at startup.
            if (Primitive.ConvertToBoolean(name == "")) {
                noopen();
            }
            else {
                lines = File.ReadLine((((path + "\\repos\\") + name) + "\\data\\settings.data"), 1);
                GraphicsWindow.Title = ("PGL Setting Version 1 |" + " Editting " + name);
                if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(lines, 0) == "true")) {
                    GraphicsWindow.Hide();
                    GraphicsWindow.ShowMessage("You Don't Have Permission To Use This Program. You Can Still Use The File Fixer Instead.", "Permission Low Level");
                    simplemenu();
                }
                else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(lines, 0) == "false")) {
                    if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(versionsupported, 0) > version)) {
                        GraphicsWindow.ShowMessage(((((("You Are Using Version " + version) + " Of The Settings Manager. The Current Reccommended Is ") + updatedversion) + ". Please Update The Settings Manager")), "Outdated Client Warrning");
                    }
                    mainmenu();
                }
                else {
                    GraphicsWindow.Hide();
                    GraphicsWindow.ShowMessage("Unable To Read Project Settings. Running File Fixer", "Error");
                    lines = Primitive.SetArrayValue("false", lines, 0);
                    File.WriteContents((((path + "\\repos\\") + name) + "\\data\\settings.data"), lines);
                    GraphicsWindow.ShowMessage("Successfully Fixed File. Now Exitting Program", "FileFixer");
                    Program.End();
                }
            }
        }
        else {
            GraphicsWindow.ShowMessage("Unable To Complete Function", "Error");
        }
    }
}
