/*
 * Holds string keys that name the steps of a document-creation wizard; each key's value is the
 * same text as its field name.
 */
using System;

using System.Windows.Forms;

using AccountingEngin;
using Commons;

namespace evlara.forms
{
    /// <summary>
    /// The keys are static fields, so every user of the class reads the same values without
    /// creating an instance, and a step is identified by comparing against these strings.
    /// </summary>
    public  class CreateDocWizardSteps
    {
        public static String GetDocTypeStep = "GetDocTypeStep";
        public static String CreateRecieveDocStep = "CreateRecieveDocStep";
        public static String CreatePaymentDocStep = "CreatePaymentDocStep";

        public static String CreateGetMonyForTankhahDocStep = "CreateGetMonyForTankhahDocStep";
        public static String CreateReturnTankhahRemainDocStep = "CreateReturnTankhahRemainDocStep";
        public static String CreateStudentRecieveDocStep = "CreateStudentRecieveDocStep";
        public static String CreateFirstDocStep = "CreateFirstDocStep";
        public static String CreatePardakhtVamGhestDocStep = "CreatePardakhtVamGhestDocStep";
        public static String CreateDaryaftVamDocStep = "CreateDaryaftVamDocStep";

        public static String SetPaymentTypeStep = "SetPaymentTypeStep";
        public static String SaveStudentsDebtStep = "SaveStudentsDebtStep";

        public static String MaliatStep = "MaliatStep";
        public static String ReturnBackCostStep = "ReturnBackCostStep";
        public static String StudentReturnBackStep = "StudentReturnBackStep";
    }
}
