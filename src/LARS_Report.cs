/*
 * Holds one calibration report in memory: header, customer, parameter and weight-set fields, plus
 * a fixed array of per-test records. Every persistence method hands work to the static
 * LARS_ReportDAO, passing either this object or a single argument. The object keeps no record of
 * whether it came from storage, so the caller chooses between add and update. Nearly every text
 * field starts as "N/A", so an unset value reads as text rather than null.
 */
using System;
using LARS_Extender.DAO;

namespace LARS_Extender
{
	public class LARS_Report
	{
		public LARS_Report()
		{
			// The array has 15 slots, but no Test objects are created here, so every element is
			// null until the caller assigns one. Code that reads TestArray must fill or check each
			// entry first.
			TestArray = new Test[15]; // for the 15 tests
		}



		/// <summary>
		/// Passes the whole object, test array included, to the DAO and returns the DAO's success
		/// flag unchanged.
		/// </summary>
		public bool add()
		{
			return LARS_ReportDAO.AddLARS_Report(this);
		}

		public bool update()
		{
			return LARS_ReportDAO.UpdateLARS_Report(this);
		}

		/// <summary>
		/// Leaves this instance untouched and returns whatever report object the DAO builds for the
		/// certificate number, so callers must use the returned value.
		/// </summary>
		public LARS_Report getReport(string CertificateNo)
		{
			return LARS_ReportDAO.GetReport(CertificateNo);
		}

		/// <summary>
		/// The highest certificate number comes back as a string, as the DAO produces it, not as a
		/// number.
		/// </summary>
		public string getMaxCertificateNo()
		{
			return LARS_ReportDAO.getMaxCert();
		}

		/// <summary>
		/// Uses no field of this instance; only the path reaches the DAO.
		/// </summary>
		public void updatePicture(string path)
		{
			LARS_ReportDAO.updatePicture(path);
		}

		/// <summary>
		/// Each field holds one test's settings and readings as text, with no numeric checks or
		/// calculations in this class. The three free-text fields default to "none" and the rest to
		/// "N/A".
		/// </summary>
		public class Test
		{
			public int TestID;
			public int ReportID;
			public string TareNum = "N/A";
			public string PassFail = "N/A";
			public string TestNum = "N/A";
			public string FailedNum = "N/A";
			public string Unit = "N/A";
			public string WeighingMode = "N/A";
			public string Environment = "N/A";
			public string ValueRelease = "N/A";
			public string Autozero = "N/A";
			public string ScalesPan = "N/A";
			public string InnerDraftShield = "N/A";
			public string ShelfDraftShield = "N/A";
			public string Vibration = "N/A";
			public string ASD = "N/A";
			public string ReadabilityFine = "N/A";
			public string IntegrationTime = "N/A";
			public string Range = "N/A";
			public string WeighingProcess = "N/A";
			public string Readabilityd = "N/A";
			public string DeltaDisplay = "N/A";
			public string Repeatability = "N/A";
			public string Doorway = "N/A";
			public string Notes = "N/A";
			public string CoverageFactor = "N/A";
			public string Accuracy = "N/A";
			public string TareWeight = "N/A";
			public string RefWeight = "N/A";
			/// <summary>
			/// TA, MW and DF repeat as triples numbered 01 to 10, giving room for ten readings per
			/// test.
			/// </summary>
			public string TA01 = "N/A";
			public string MW01 = "N/A";
			public string DF01 = "N/A";
			public string TA02 = "N/A";
			public string MW02 = "N/A";
			public string DF02 = "N/A";
			public string TA03 = "N/A";
			public string MW03 = "N/A";
			public string DF03 = "N/A";
			public string TA04 = "N/A";
			public string MW04 = "N/A";
			public string DF04 = "N/A";
			public string TA05 = "N/A";
			public string MW05 = "N/A";
			public string DF05 = "N/A";
			public string TA06 = "N/A";
			public string MW06 = "N/A";
			public string DF06 = "N/A";
			public string TA07 = "N/A";
			public string MW07 = "N/A";
			public string DF07 = "N/A";
			public string TA08 = "N/A";
			public string MW08 = "N/A";
			public string DF08 = "N/A";
			public string TA09 = "N/A";
			public string MW09 = "N/A";
			public string DF09 = "N/A";
			public string TA10 = "N/A";
			public string MW10 = "N/A";
			public string DF10 = "N/A";
			/// <summary>
			/// Summary values for the ten readings are stored as text only; nothing here derives
			/// them from the readings.
			/// </summary>
			public string Min = "N/A";
			public string Max = "N/A";
			public string Mean = "N/A";
			public string StdDev = "N/A";
			public string RelativeError = "N/A";
			public string Status = "N/A";
			public string USPFactor = "N/A";
			public string Observations = "none";
			public string ActionsTaken = "none";
			public string Remarks = "none";
			public string MinWeight = "N/A";
			public string RoundedAccuracy = "N/A";
			public Test()
			{
			}
		}
		
		 
		/// <summary>
		/// Starts at a fixed negative number rather than zero.
		/// </summary>
		public int ReportID = -5318008;
		/// <summary>
		/// Defaults differ from the usual "N/A": CertificateNo is empty, Balance is "NA", Language
		/// is "EN" and WeightSets is "1".
		/// </summary>
		public string CertificateNo = "";
		public string Balance = "NA";
		public string TestType = "N/A";
		public string USPType = "N/A";
		public string TypeTerminal = "N/A";
		public string SerialNumberTerminal = "N/A";
		public string TypeBridge = "N/A";
		public string Language = "EN";
		public string LARSVersion = "N/A";
		public string TestDate = "N/A";
		public string ExpirationDate = "N/A";
		public string SerialBalanceNumber = "N/A";
		public string WeightSets = "1";
		public string FineRange = "N/A";
		public string MaxCapacity = "N/A";
		public string Readability = "N/A";
		public string Readability2 = "N/A";
		public string MethodName = "N/A";
		public string Family = "N/A";
		/// <summary>
		/// The Pa-prefixed fields use the same parameter names as the Test fields, but at report
		/// level.
		/// </summary>
		public string PaUnit = "N/A";
		public string PaWeighingMode = "N/A";
		public string PaEnvironment = "N/A";
		public string PaValueRelease = "N/A";
		public string PaAutozero = "N/A";
		public string PaScalesPan = "N/A";
		public string PaInnerDraftShield = "N/A";
		public string PaShelfDraftShield = "N/A";
		public string PaVibration = "N/A";
		public string PaASD = "N/A";
		public string PaReadabilityFine = "N/A";
		public string PaIntegrationTime = "N/A";
		public string PaRange = "N/A";
		public string PaWeighingProcess = "N/A";
		public string PaReadabilityd = "N/A";
		public string PaDeltaDisplay = "N/A";
		public string PaRepeatability = "N/A";
		public string PaDoorway = "N/A";
		public string PaNotes = "N/A";
		public string PaCoverageFactor = "N/A";
		public string PaAccuracy = "N/A";
		public string Company = "N/A";
		public string Address1 = "N/A";
		public string Address2 = "N/A";
		public string Address3 = "N/A";
		public string Address4 = "N/A";
		public string Manufacturer = "N/A";
		public string DeptRoom = "N/A";
		public string ServiceTechnician = "N/A";
		public string WorkInstruction = "N/A";
		public bool AsFound = false;
		public string Provider1 = "N/A";
		public string Provider2 = "N/A";
		public string Provider3 = "N/A";
		public string LPBMVersion = "N/A";
		/// <summary>
		/// Two weight-set blocks share one layout and are told apart by the suffix 1 or 2.
		/// </summary>
		public string WeightSetNo1 = "N/A";
		public string Class1 = "N/A";
		public string CertificateNo1 = "N/A";
		public string DateOfIssue1 = "N/A";
		public string CalibrationDue1 = "N/A";
		public string WeightSetNo2 = "N/A";
		public string Class2 = "N/A";
		public string CertificateNo2 = "N/A";
		public string DateOfIssue2 = "N/A";
		public string CalibrationDue2 = "N/A";
		public Test[] TestArray;
	}
}
