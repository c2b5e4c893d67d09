/*
 * Tags MZ301 record classes with their record code and name, for example "99" and SLUITRECORD;
 * both are set only in the constructor.
 */
using System;

namespace Dalritor.MZ301
{
	public class MZ301RecordAttribute : Attribute
	{
		public string Code
		{
			get;
			private set;
		}

		public string Naam
		{
			get;
			private set;
		}

		public MZ301RecordAttribute(string code, string naam)
		{
			Code = code;
			Naam = naam;
		}
	}
}
