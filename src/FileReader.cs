/*
 * Parses a tab-separated result file into a LARS_Report: header lines go to report fields, then
 * blocks of test lines become LARS_Report.Test objects stored in TestArray. Coded values are
 * turned into text by getTranslation, which looks them up in an XML file named after the report's
 * language. getInfo reads key=value settings from install.config. calculateChecksum returns a
 * file's CRC as hex text. readFile must see the header's family and language lines before the
 * lines whose handling depends on them, because it reads those report fields while parsing.
 */
using System;
using System.IO;
using System.Xml;
using System.Data.SqlClient;
using ISFSCommon;
// =============================================================================
// This file adds functionality to the FileReader class for reading in LARS 
// result files.
// The LARS file reader function is used to read in a log file from LARS.
// =============================================================================
namespace LARS_Extender
{
	/// <summary>
	/// This class is used to read in the LARS result file. 
	/// </summary>
	public class FileReader
	{
		/// <summary> 
		/// Default constructor.
		/// </summary>
		public FileReader()
		{

		}
		//===========================================================
		// Returns the value of info in the install.config file.
		//===========================================================
		public string getInfo(string info)
		{
			string currLine;
			// The path is relative, so install.config is looked up in the process's current
			// directory. Lines are scanned in order and the first matching key wins.
			StreamReader infoFile = new StreamReader("install.config");
			// Split on the = sign
			char[] delimiter = {'='};
			currLine = infoFile.ReadLine();
			string[] split = new string[2];
			while (currLine != null)
			{
				// A limit of 2 keeps any further '=' in the value, so "Name=A=B" gives "Name" and
				// "A=B".
				split = currLine.Split(delimiter,2);
				if (split[0] == info) 
				{
					infoFile.Close();
					return split[1];
				}
				currLine = infoFile.ReadLine();
			}		
			infoFile.Close();
			// An empty string means the key was not found on any line.
			return "";
		}

		//===========================================================
		// Retrieves needed descriptions for abbreviated values such as
		// ship types and codes
		//===========================================================

		public string getTranslation(string rootKey, string code, string language)
		{
			XmlDocument doc = new XmlDocument();
			XmlNodeList xnList = null;
			XmlElement root = null;
			
			try
			{
				// For language "EN" this loads EN.xml from the current directory.
				doc.Load(Directory.GetCurrentDirectory() + "\\" + language + ".xml");
				root = doc.DocumentElement;
			}
			catch (FileNotFoundException)
			{
				// Only a missing file becomes an empty string. Other load errors, such as
				// malformed XML, are not caught here.
				return "";
			}

			// Find the translation, if it doesn't exist, return the code
			try
			{
				xnList = root.GetElementsByTagName(rootKey);
				// This takes the first element named rootKey and then its first child element
				// named code. If either is absent, a null reference is thrown and caught below.
				return xnList[0][code].InnerText;
			}
			catch
			{
				// Any failed lookup falls back to the raw code, so callers always get a
				// displayable value once the language file has loaded.
				return code;
			}
		}
		//===========================================================
		// Completes a CRC32 check on the file of which the location is
		// passed in.
		//===========================================================
		public string calculateChecksum(string filename)
		{
			string checksum = "";
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Open);
				CrcStream cs = new CrcStream(fs);

				StreamReader sr = new StreamReader(cs);
				// The text itself is not used. Reading to the end pushes every byte through cs
				// before its CRC is read.
				string text = sr.ReadToEnd();

				// X8 gives eight upper-case hex digits with leading zeros, for example 0x1A2B
				// becomes "00001A2B".
				checksum = cs.ReadCrc.ToString("X8");
				fs.Close();
				cs.Close();
				sr.Close();
			}
			catch(Exception)
			{
				// Any error, such as a missing or locked file, gives an empty string instead of a
				// checksum.
				return "";
			}
			return checksum;
		}
		//===============================================================
		// The LARS file reader function is used to read in a log file 
		// from LARS.
		//===============================================================
		public LARS_Report readFile(StreamReader sr, LARS_Report lr)
		{
			// The technician name comes from the "Name" entry in install.config, not from the
			// result file.
			lr.ServiceTechnician = getInfo("Name");

			// The using block disposes the caller's reader when parsing ends. sw and sr refer to
			// the same reader.
			using (StreamReader sw = sr) {
				// Variables to be used during parsing.
				string s;
				char[] splitter = "\t".ToCharArray();
				string[] words = null;
				bool fileEnded = false;
				string sharedCode = "";
				int i = 0;
				int numCharsInPrefix = 0;

				// Read in data
				s = "";
				splitter = "\t".ToCharArray();
				words = null;
				s = sr.ReadLine();
				// Each line splits at its first tab into a key (words[0]) and a value (words[1]).
				words = s.Split(splitter, 2);
			
				// This gets the general configuration data
				while (s != "")
				{	
					// This is the header section, one key/value per line, and it ends at the first
					// empty line. Keys that are not listed are ignored.
					switch(words[0])
					{
						case "STBATY":
							lr.Balance = words[1];
							break;			 
						case "STTT":
							// For example, "USPX" sets TestType to "USP" and USPType to "X". Other
							// values are stored whole.
							if (words[1].StartsWith("USP"))
							{
								lr.TestType = "USP";
								lr.USPType = words[1].Substring(3, words[1].Length - 3);
							} 
							else
							{
								lr.TestType = words[1];
							}
							break;
						case "STTRTY":
							lr.TypeTerminal = words[1];
							break;				
						case "STTRSN":
							lr.SerialNumberTerminal = words[1];
							break;				
						case "STBRTY":
							lr.TypeBridge = words[1];
							break;
						case "STBRSN":
							// Both STBRSN and STBASN write SerialBalanceNumber, so whichever
							// appears later in the file wins.
							lr.SerialBalanceNumber = words[1];
							break;
						case "STLG":
							lr.Language = words[1];
							break;
						case "STSV":
							lr.LARSVersion = words[1];
							break;
						case "STDI":
							lr.TestDate = words[1];
							break;
						case "STDE":
							lr.ExpirationDate = words[1];
							break;
						case "STBASN":
							lr.SerialBalanceNumber = words[1];
							break;
						case "STWS":
							lr.WeightSets = words[1];
							break;
						case "STMC":
							lr.MaxCapacity = words[1];
							break;
						case "STFAM":
							lr.Family = words[1];
							break;
						case "STRD":
							// The first STRD line fills Readability while it is still "N/A". Any
							// later one goes to Readability2.
							if(lr.Readability == "N/A")
								lr.Readability = words[1];
							else
								lr.Readability2 = words[1];          
							break;
						case "STMN":
							// Doubling each apostrophe turns "it's" into "it''s", the escaped form
							// used inside SQL string literals.
							lr.MethodName = words[1].Replace("'", "''");
							break;
						case "STUT":
							lr.PaUnit = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STWM":
							// Family must already be set by an earlier STFAM line. For family "70"
							// the code is kept raw unless it is VAUN.
							if(lr.Family == "70" && words[1] != "VAUN")
								lr.PaWeighingMode = words[1];
							else
								lr.PaWeighingMode = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STEV":
							lr.PaEnvironment = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STVR":
							lr.PaValueRelease = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STAZ":
							lr.PaAutozero = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STSP":
							lr.PaScalesPan = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STDS":
							lr.PaInnerDraftShield = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STSS":			
							lr.PaShelfDraftShield = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STVA":
							// Only family "80" translates the header vibration code. The per-test
							// STVA also translates VAUN.
							if(lr.Family == "80")
								lr.PaVibration = getTranslation("Configurations", words[1], lr.Language);
							else
								lr.PaVibration = words[1];
							break;
						case "STAD":
							lr.PaASD = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STRF":
							lr.PaReadabilityFine = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STIT":			
							lr.PaIntegrationTime = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STRNG":			
							lr.PaRange = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STPA":
							// These listed codes are stored untranslated. All other codes go
							// through the Configurations lookup.
							if (words[1] == "VABI" || words[1] == "VAMED" || words[1] == "VASML" || words[1] == "VAOF")
								lr.PaWeighingProcess = words[1];
							else
								lr.PaWeighingProcess = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STRAD":
							lr.PaReadabilityd = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STDD":			
							lr.PaDeltaDisplay = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STRA":
							if (words[1] == "VAGO" || words[1] == "VANOR" || words[1] == "VASTD" || 
								words[1] == "VABET" || words[1] == "VAEXC" || words[1] == "VABEST" || words[1] == "VAOF")
								lr.PaRepeatability = words[1];
							else
								lr.PaRepeatability = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STDW":
							lr.PaDoorway = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STNT":			
							lr.PaNotes = words[1].Replace("'", "''");
							break;                
						case "STSD":
							lr.PaCoverageFactor = getTranslation("Configurations", words[1], lr.Language);
							break;
						case "STRE":
							lr.PaAccuracy = getTranslation("Configurations", words[1], lr.Language);
							break;
						default:
							break;
					}
					// Read in the next line
					s = sr.ReadLine();
					words = s.Split(splitter, 2);
				}

				// Read in the test data until we reach the end of the file
				s = sr.ReadLine();
				words = s.Split(splitter, 2);
			
				// This gets the status of the Balance
				while(!fileEnded)
				{
					LARS_Report.Test t = new LARS_Report.Test();
					// The first four characters of the key give the tare number, for example
					// "0001" from "0001PAMI".
					t.TareNum = words[0].Substring(0, 4);
					// The character at index 4 marks the test as passed ('P') or failed (anything
					// else). This decides how long the grouping prefix is.
					if (words[0][4] == 'P')
					{
						t.PassFail = "PA";
						numCharsInPrefix = 6;
						// Use the PA level configurations for the passed tests
						t.Unit = lr.PaUnit;
						// A passed test starts with the report-level Pa* settings, and later lines
						// in its block can override them. A failed test starts from the Test
						// defaults.
						t.WeighingMode = lr.PaWeighingMode;
						t.Environment = lr.PaEnvironment;
						t.ValueRelease = lr.PaValueRelease;
						t.Autozero = lr.PaAutozero;
						t.ScalesPan = lr.PaScalesPan;
						t.InnerDraftShield = lr.PaInnerDraftShield;
						t.ShelfDraftShield = lr.PaShelfDraftShield;
						t.Vibration = lr.PaVibration;
						t.ASD = lr.PaASD;
						t.ReadabilityFine = lr.PaReadabilityFine;
						t.IntegrationTime = lr.PaIntegrationTime;
						t.Range = lr.PaRange;
						t.WeighingProcess = lr.PaWeighingProcess;
						t.Readabilityd = lr.PaReadabilityd;
						t.DeltaDisplay = lr.PaDeltaDisplay;
						t.Repeatability = lr.PaRepeatability;
						t.Doorway = lr.PaDoorway;
						t.Notes = lr.PaNotes;
						t.CoverageFactor = lr.PaCoverageFactor;
						t.Accuracy = lr.PaAccuracy;
					}
					else
					{
						t.PassFail = "FA";
						// For a failed key such as "0002FX03TA01", FailedNum is "03", the prefix
						// is "0002FX03" and the field is "TA01".
						t.FailedNum = words[0].Substring(6, 2);
						numCharsInPrefix = 8;
					}
			
					// Get the current prefix from the start of an element
					// This is used to determine if we've hit the next section of results
					sharedCode = words[0].Substring(0, numCharsInPrefix);
					// This loop continues until the end of a step
					while (sharedCode == words[0].Substring(0, numCharsInPrefix))
					{
						// This gets the test data
						string temp = words[0] + words[1];
					
						// Assign the data to the correct field in our data object
						switch (words[0].Substring(numCharsInPrefix, words[0].Length - numCharsInPrefix))
						{
							// The part of the key after the prefix picks the field, for example
							// "0001PAMI" with prefix length 6 gives "MI". Lines keep joining this
							// test while their prefix equals sharedCode.
							case "STUT":
								t.Unit = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STWM":
								if(lr.Family == "70" && words[1] != "VAUN")
									t.WeighingMode = words[1];
								else
									t.WeighingMode = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STEV":
								t.Environment = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STVR":
								t.ValueRelease = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STAZ":
								t.Autozero = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STSP":
								t.ScalesPan = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STDS":
								t.InnerDraftShield = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STSS":			
								t.ShelfDraftShield = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STVA":
								// Unlike the header STVA, VAUN is translated here for every
								// family.
								if(lr.Family == "80" || words[1] == "VAUN")
									t.Vibration = getTranslation("Configurations", words[1], lr.Language);
								else
									t.Vibration = words[1];
								break;
							case "STAD":
								t.ASD = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STRF":
								t.ReadabilityFine = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STIT":			
								t.IntegrationTime = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STRNG":			
								t.Range = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STPA":
								if (words[1] == "VABI" || words[1] == "VAMED" || words[1] == "VASML" || words[1] == "VAOF")
									t.WeighingProcess = words[1];
								else
									t.WeighingProcess = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STRAD":
								t.Readabilityd = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STDD":			
								t.DeltaDisplay = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STRA":
								if (words[1] == "VAGO" || words[1] == "VANOR" || words[1] == "VASTD" || 
									words[1] == "VABET" || words[1] == "VAEXC" || words[1] == "VABEST" || words[1] == "VAOF")
									t.Repeatability = words[1];
								else
									t.Repeatability = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STDW":
								t.Doorway = getTranslation("Configurations", words[1], lr.Language);
								break;
							case "STNT":			
								t.Notes = words[1].Replace("'", "''");
								break;                
							case "STSD":
								// Per-test STSD and STRE values are stored raw, while their header
								// forms are translated.
								t.CoverageFactor = words[1];
								break;
							case "STRE":
								t.Accuracy = words[1];
								break;
							case "TA":
								t.TareWeight = words[1];
								break;
							case "MW":
								t.RefWeight = words[1];
								break;
							case "TA01":
								t.TA01 = words[1];
								break;
							case "MW01":
								t.MW01 = words[1];
								break;
							case "DF01":
								t.DF01 = words[1];
								break;
							case "TA02":
								t.TA02 = words[1];
								break;
							case "MW02":
								t.MW02 = words[1];
								break;
							case "DF02":
								t.DF02 = words[1];
								break;
							case "TA03":
								t.TA03 = words[1];
								break;
							case "MW03":
								t.MW03 = words[1];
								break;
							case "DF03":
								t.DF03 = words[1];
								break;
							case "TA04":
								t.TA04 = words[1];
								break;
							case "MW04":
								t.MW04 = words[1];
								break;
							case "DF04":
								t.DF04 = words[1];
								break;
							case "TA05":
								t.TA05 = words[1];
								break;
							case "MW05":
								t.MW05 = words[1];
								break;
							case "DF05":
								t.DF05 = words[1];
								break;
							case "TA06":
								t.TA06 = words[1];
								break;
							case "MW06":
								t.MW06 = words[1];
								break;
							case "DF06":
								t.DF06 = words[1];
								break;
							case "TA07":
								t.TA07 = words[1];
								break;
							case "MW07":
								t.MW07 = words[1];
								break;
							case "DF07":
								t.DF07 = words[1];
								break;
							case "TA08":
								t.TA08 = words[1];
								break;
							case "MW08":
								t.MW08 = words[1];
								break;
							case "DF08":
								t.DF08 = words[1];
								break;
							case "TA09":
								t.TA09 = words[1];
								break;
							case "MW09":
								t.MW09 = words[1];
								break;
							case "DF09":
								t.DF09 = words[1];
								break;
							case "TA10":
								t.TA10 = words[1];
								break;
							case "MW10":
								t.MW10 = words[1];
								break;
							case "DF10":
								t.DF10 = words[1];
								break;
							case "MI":
								t.Min = words[1];
								break;
							case "MX":
								t.Max = words[1];
								break;
							case "ME":
								t.Mean = words[1];
								break;
							case "SD":
								t.StdDev = words[1];
								break;
							case "RE":
								t.RelativeError = words[1];
								break;
							case "TS":
								t.Status = words[1];
								break;
							case "US":
								t.USPFactor = words[1];
								break;
							case "FD":
								t.Observations = words[1].Replace("'", "''");
								break;
							case "AT":
								t.ActionsTaken = words[1].Replace("'", "''");
								break;
							case "RM":
								t.Remarks = words[1].Replace("'", "''");
								break;
							case "TN":
								// This pads to two digits, so "7" becomes "07". Longer values are
								// left as they are.
								t.TestNum = words[1].PadLeft(2, '0');
								break;
							case "MWC":
								t.MinWeight = words[1];
								break;
							case "RER":
								t.RoundedAccuracy = words[1];
								break;
							default:
								break;
						}	// End switch

						// This determines if we're done with this element 
						sharedCode = words[0].Substring(0, numCharsInPrefix);	
						

						// Read the next line
						string curr = sr.ReadLine();
						s = curr;
						// A missing or empty line ends both loops. A line with a new prefix leaves
						// words loaded, so the outer loop starts the next test with it.
						if (s == null || s == "")
						{
							// If we've got no data, we're done
							fileEnded = true;
							sharedCode = "";
							break;
						}
						else 
						{
							words = s.Split(splitter, 2);
						}

					}
					// Save off the current element in the first free slot
					i = 0;
					// Tests go into the first null slot of the preallocated TestArray, which keeps
					// them in file order.
					while (i < lr.TestArray.Length && lr.TestArray[i] != null)
						i++;
					lr.TestArray[i] = t;
				}	// End while
			}
			// The same report object that was passed in is returned, now filled with the parsed
			// data.
			return lr;
		}		
	}
}
