/*
 * Loads a fixed-width record file line by line, turning each line that starts with "99" into a
 * closing record held in a private list; other record types are ignored.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Dalritor.MZ301
{
	public class MZ301Bestand
	{
		public MZ301Bestand(string pad)
		{
		    using (StreamReader r = new StreamReader(File.OpenRead(pad)))
		    {
		        string line;

                while ((line = r.ReadLine()) != null)
		        {
		            if (line.Trim().Length == 0)
		                continue;

		            // Lines under 310 characters, the width the record classes pad to, are skipped
		            // before their type is read.
		            if (line.Length < 310)
		                continue;

		            string type = line.Substring(0, 2);

		            if (type == "99")
		                _records.Add(new MZ301SluitRecord(line));
		        }
		    }
		}
	    private List<IMZ301Record> _records = new List<IMZ301Record>();
	}
}
