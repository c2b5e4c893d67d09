/*
 * Loads a code list from a tab-separated file into VektisCode entries that can be enumerated or
 * looked up by code, and defines an attribute carrying a list ID and name. The constructor does
 * all the reading; after it returns, nothing in the class adds or removes entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dalritor.MZ301
{
    public class VektisCode
    {
        public String Code { get; set; }
        public String Betekenis { get; set; }
        public String Omschrijving { get; set; }
        public bool Actief { get; set; }

        public VektisCode()
        {
            this.Actief = true;
        }

        public VektisCode(String code, String betekenis, String omschrijving, bool actief)
        {
            this.Code = code;
            this.Betekenis = betekenis;
            this.Omschrijving = omschrijving;
            this.Actief = actief;
        }

        public override string ToString()
        {
            return Betekenis;
        }
    }

    public class VektisCodeLijst : IEnumerable<VektisCode>
    {
        public String ID { get; set; }
        public String Naam { get; set; }
        public String Beschrijving { get; set; }

        private List<VektisCode> _codes = new List<VektisCode>();

        public VektisCodeLijst(String codeLijstId)
        {
            // ToUpper throws on a null ID. The file is looked up under Data/Lijsten relative to
            // the current working directory; if it is absent the list stays empty and keeps the
            // upper-cased ID.
            this.ID = codeLijstId.ToUpper();
            String databestand = Path.Combine("Data", "Lijsten", ID + ".tsv");
            databestand = Path.GetFullPath(databestand);

            if (!File.Exists(databestand)) return;

            using (var reader = new StreamReader(File.OpenRead(databestand)))
            {
                string line = reader.ReadLine();
                if (line == null) return;

                String[] parts = line.Split('\t');
                // The first line is a header; with fewer than three columns it is skipped and ID,
                // Naam and Beschrijving keep their earlier values.
                if (parts.Length >= 3)
                {
                    this.ID = parts[0].Trim();
                    this.Naam = parts[1].Trim();
                    this.Beschrijving = parts[2].Trim();
                }

                while ((line = reader.ReadLine()) != null)
                {
                    parts = line.Split('\t');
                    // Data lines with fewer than ten columns are ignored. Column 9 holds an end
                    // date: a parseable date on or before today makes the code inactive, while an
                    // empty or unparseable value leaves it active. The code in column 0 is not
                    // trimmed, unlike the other fields.
                    if (parts.Length >= 10)
                    {
                        bool actief = true;
                        String _actief = parts[9].Trim();
                        DateTime dt;
                        if (_actief.Length > 0)
                        {
                            if (DateTime.TryParse(_actief, out dt))
                            {
                                if (dt <= DateTime.Today)
                                {
                                    actief = false;
                                }
                            }
                        }

                        _codes.Add(new VektisCode(parts[0], parts[1].Trim(), parts[2].Trim(), actief));
                    }
                }
            }
        }

        /// <summary>
        /// Linear search returning the first entry whose code matches exactly and case-sensitively,
        /// or null when none does.
        /// </summary>
        public VektisCode Zoek(String code)
        {
            foreach (VektisCode item in _codes)
            {
                if (item.Code.Equals(code)) return item;
            }

            return null;
        }

        public IEnumerator<VektisCode> GetEnumerator()
        {
            return _codes.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _codes.GetEnumerator();
        }
    }

    public class VektisCodeLijstAttribute : Attribute
    {
        public String ID { get; private set; }
        public String Naam { get; private set; }

        public VektisCodeLijstAttribute(String id, String naam)
        {
            this.ID = id;
            this.Naam = naam;
        }
    }
}
