using System;

// Starts the Small Basic program, as Small Basic's compiler does.
internal static class Start
{
    [STAThread]
    static void Main()
    {
        _SmallBasicProgram._Main();
    }
}
