/*
 * Tests tasks and patient bridges against a fresh TestDb signed in through Practice, plus a new
 * temporary folder for each test instance. The task test creates, finds, closes and deletes one
 * task through TaskItem's static search. The bridge tests copy executables and a library from
 * StandIn.Stubs into the folder, run a bridge for a patient, and poll the files it writes through
 * Received. The last test checks which bridges the core plugin offers through the "get_bridges"
 * filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dalritor;
using Dalritor.Bridges;
using Dalritor.Data;
using Dalritor.Data.Dental;
using Xunit;

namespace TelteTia.Tests
{
    public class TasksBridgesTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own database and folder.
        /// </summary>
        readonly TestDb db = new TestDb();
        readonly string dir = Path.Combine(Path.GetTempPath(), "teltetia-" + Guid.NewGuid().ToString("N"));

        public TasksBridgesTests()
        {
            Practice.SignIn(db);
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void Task_CreatedForUser_IsFound_Closed_AndDeleted()
        {
            int admin = Practice.AdminId(db);
            int anna = Practice.AddPatient(db, "Anna", "Dijk");
            var task = new TaskItem { UserId = admin, PatientId = anna, Description = "Call back about the crown", Duration = 15 };
            task.Save();

            var users = new List<long> { admin };
            // The last argument lists the statuses to match. The open task is found with status 0;
            // after Close it is found only with status 1.
            TaskItem found = TaskItem.Search(users, null, "crown", new List<int> { 0 }).Single();
            Assert.Equal(task.Id, found.Id);
            Assert.Equal("Anna van Dijk", found.PatientDisplayName);
            Assert.Equal("Test Admin", found.AssignedTo);
            Assert.Empty(TaskItem.Search(users, null, "filling", new List<int> { 0 }));

            TaskItem.Close(task.Id);
            Assert.Empty(TaskItem.Search(users, null, "", new List<int> { 0 }));
            Assert.Equal(1, TaskItem.Search(users, null, "", new List<int> { 1 }).Single().Status);

            TaskItem.Delete(task.Id);
            Assert.Empty(TaskItem.Search(users, null, "", new List<int> { 0, 1 }));
        }

        /// <summary>
        /// Static, so ids keep rising across every test in the process: the first patient gets
        /// 7000, the next 7001.
        /// </summary>
        static int nextPatientId = 7000;

        /// <summary>Patients are cached by id for the whole process, so each gets an id of its own.</summary>
        Patient Patient(string first, string last)
        {
            // Setting AUTO_INCREMENT just before the insert gives the new patient the reserved id.
            db.Scalar("ALTER TABLE `patients` AUTO_INCREMENT = " + nextPatientId++);
            return Dalritor.Data.Dental.Patient.GetByID(Practice.AddPatient(db, first, last));
        }

        string StandInProgram()
        {
            string exe = Path.Combine(dir, "ImagingStandIn.exe");
            // Copying without overwrite works because the folder is new for each test instance.
            File.Copy(Path.Combine(StandIn.Stubs, "imaging/bin/Debug/net48/ImagingStandIn.exe"), exe);
            return exe;
        }

        string Received(string part = "args: ")
        {
            // The stand-in appends its lines one by one, so wait until the awaited part is there.
            string file = Path.Combine(dir, "received.txt");
            StandIn.Wait(() => File.Exists(file) && File.ReadAllText(file).Contains(part));
            return File.ReadAllText(file);
        }

        [Fact]
        public void Sopro_StartsTheProgram_WithNumberQuotedNamesAndBirthDate()
        {
            // The last name has a double quote, and the expected argument line keeps it: number,
            // last name, first name and birth date, each separated by a pipe.
            Patient patient = Patient("Anna", "O\"Dijk");
            var settings = new BridgeSettings();
            settings.Write("ExecutableFileName", StandInProgram());

            new SoproBridge().Open(settings, patient);

            Assert.Equal("args: " + patient.ID + "|O\"Dijk|Anna|" + "05/03/1980" + Environment.NewLine, Received());
        }

        [Fact]
        public void DBSWin_WritesThePatientFile_AndStartsTheProgram()
        {
            // The semicolon in the first name is expected to be gone from the written file, where
            // fields are separated by semicolons: "An;na" becomes "Anna".
            Patient patient = Patient("An;na", "Dijk");
            var settings = new BridgeSettings();
            settings.Write("ExecutableFileName", StandInProgram());
            settings.Write("FileName", Path.Combine(dir, "patimport.txt"));

            new DBSWinBridge().Open(settings, patient);

            Assert.Contains("patimport.txt: Dijk;Anna;5.3.1980;" + patient.ID + ";", Received("patimport.txt: "));
        }

        [Fact]
        public void VisiQuick_SendsTheNewPatientCommandToVqdde32()
        {
            // The pipe and tilde separators are expected to be stripped from the names: "An|na"
            // becomes "Anna" and "Di~jk" becomes "Dijk" in the command.
            Patient patient = Patient("An|na", "Di~jk");
            // The bridge looks for the library in the current folder; Mono loads it from the program's.
            string library = Path.Combine(StandIn.Stubs, "imaging/bin/Debug/net48/VQDDE32.DLL");
            // The program's folder outlives each test, so this copy overwrites; the per-test
            // folder is new, so the second copy does not need to.
            File.Copy(library, Path.Combine(Path.GetDirectoryName(typeof(VisiQuickBridge).Assembly.Location), "VQDDE32.DLL"), true);
            File.Copy(library, Path.Combine(dir, "VQDDE32.DLL"));
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(dir);
            try
            {
                new VisiQuickBridge().Open(new BridgeSettings(), patient);
            }
            finally
            {
                // The process-wide current folder is restored even if Open throws, so later tests
                // are not affected.
                Directory.SetCurrentDirectory(current);
            }

            Assert.Equal(new[] { "VISI_INITI ", "VISI_COMMAND %VQCMD%=newpat|100~" + patient.ID + "|101~Anna|102~Dijk" }, File.ReadAllLines(Path.Combine(dir, "VQDDE32.log")));
        }

        [Fact]
        public void Bridges_AreOffered()
        {
            // The core plugin type is looked up by name in the program assembly. The filter starts
            // from an empty list, and the names must come back in exactly this order.
            Plugin.Register(typeof(SettingsPage).Assembly.GetType("Dalritor.CorePlugin"));
            var names = Plugin.ApplyFilters("get_bridges", new List<IBridge>()).Select(b => b.Name);
            Assert.Equal(new[] { "DBSWin", "SOPRO Imaging", "VisiQuick" }, names);
        }
    }
}
