// Stand-in for the external imaging programs started by the bridges (DBSWin, SOPRO Imaging):
// records the arguments it was started with (separated by |) and the patient import file (patimport.txt) in
// its working directory, appending both to received.txt there.
using System;
using System.IO;

class ImagingStandIn
{
    static void Main(string[] args)
    {
        string record = "args: " + string.Join("|", args) + Environment.NewLine;
        if (File.Exists("patimport.txt"))
            record += "patimport.txt: " + File.ReadAllText("patimport.txt") + Environment.NewLine;
        File.AppendAllText("received.txt", record);
    }
}
