/*
 * Holds a student's personal, contact and account data. EduYears holds one StudentEduYearClass per
 * education year with level, degree, field and Shahrie amount. The four Get methods find the entry
 * for a given EduYearId by a linear scan and return the value from the first match, so a later
 * duplicate entry for the same year is never read. The remaining classes are plain records for a
 * student's other and Doreh Shahrie charges, return-backs, rebates, payments and cheques.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class StudentClass
    {
        public long ID ;
        public string FirstName ;
        public string LastName ;
        public string Father ;
        public string MeliCode ;
        public string IDNo ;
       
        public string BirthPlace;
        public long BirthDate ;
        public int Gender;

        /// <summary>
        /// The three account ids default to -1, while SchoolId and the job ids default to 0.
        /// </summary>
        public long DebtorAccountId = -1;
        public long CreditorAccountId = -1;
        public long BastankaranAccountId = -1;

        public List<StudentEduYearClass> EduYears;

        /// <summary>
        /// IsActive is a StudentStates value rather than a bool, and it starts as Active.
        /// </summary>
        public StudentStates IsActive = StudentStates.Active;
        public long FatherJobId = 0;
        public long MotherJobId = 0;
        public double Moadel = 0;

        public long SchoolId = 0;
        public string Phone = "";
        public string Mobile = "";
        public string Address = "";
        public string FatherMobile = "";
        public string MotherMobile = "";

        /// <summary>
        /// Returns 0 both when EduYears is null and when no entry matches, so a caller cannot tell
        /// a missing year from a stored LevelId of 0. Example: with entries for 1401 and 1402,
        /// GetLevelId(1403) returns 0.
        /// </summary>
        public long GetLevelId(long EduYearId)
        {
            if (EduYears == null) return 0;

            foreach (StudentEduYearClass seyc in EduYears)
            {
                if (seyc.EduYearId == EduYearId)
                {
                    return seyc.LevelId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetLevelId, returning FieldId, or 0 for a null list or no match.
        /// </summary>
        public long GetFieldId(long EduYearId)
        {
            if (EduYears == null) return 0;

            foreach (StudentEduYearClass seyc in EduYears)
            {
                if (seyc.EduYearId == EduYearId)
                {
                    return seyc.FieldId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup, returning the stored ShahrieForLevel, or 0 when the year is absent or the
        /// list is null.
        /// </summary>
        public long GetShahrieForLevel(long EduYearId)
        {
            if (EduYears == null) return 0;

            foreach (StudentEduYearClass seyc in EduYears)
            {
                if (seyc.EduYearId == EduYearId)
                {
                    return seyc.ShahrieForLevel;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup, returning the int Degree widened to long, or 0 when the year is absent or
        /// the list is null.
        /// </summary>
        public long GetDegree(long EduYearId)
        {
            if (EduYears == null) return 0;

            foreach (StudentEduYearClass seyc in EduYears)
            {
                if (seyc.EduYearId == EduYearId)
                {
                    return seyc.Degree;
                }
            }
            return 0;
        }

    }

    /// <summary>
    /// Every field defaults to 0 or false, so a new entry reads the same as the not-found results
    /// of the StudentClass getters.
    /// </summary>
    public class StudentEduYearClass
    {
        public long EduYearId = 0;
        public long LevelId = 0;
        public int Degree = 0;
        public long FieldId = 0;
        public long ShahrieForLevel = 0;
        public bool IsBalanced = false;
    }

    public class StudentOtherShahrieClass
    {
        public long ID ;
        public long Amount ;
        public string Title ;
        public long AccountId;
        public long Paymented = 0;
    }

    public class StudentDorehShahrieClass
    {
        public long ID;
        public long FiscalYearId;
        public long Amount;
        public string Title;
        public long Paymented = 0;
        public long Rebate = 0;
    }

    public class StudentShahrieReturnBackClass
    {
        public long Id;
        public long Amount;
        public long PayDate;
        public string Title;
        public bool IsDebt;

        public long EduYearId;
        public long FiscalYearId;
    }

    public class StudentRebateClass
    {
        public long ID;
        public long Amount;
        public string Title;
        public long EduYearId;
    }

    /// <summary>
    /// Amounts and dates start at 0, while FishNo and Comment stay null until set.
    /// </summary>
    public class StudentPaymentClass
    {
        public long PayDate = 0;
        public string FishNo;
        public long Amount = 0;
        public long ExtraAmount = 0;
        public long BankAccountId = 0;
        public string Comment;
    }

    /// <summary>
    /// Every date, serial and amount starts at 0, and IsZemanati starts as false.
    /// </summary>
    public class StudentChequeClass
    {
        public long TakeDate = 0;
        public long ChequeDate = 0;
        public long PassDate = 0;
        public long NotPassDate = 0;
        public long ReturnBackDate = 0;
        public long SerialNo = 0;
        public long Amount = 0;
        public long ExtraAmount = 0;
        public bool IsZemanati = false;
    }
}
