/*
 * Keeps running revenue and cost totals per SchoolId in a caller-owned list, holding at most one
 * entry per SchoolId.
 */
using System.Collections.Generic;

namespace evlara.forms
{
    public class AccountRemainClass
    {

        public static List<AccountRemainClass> Add(List<AccountRemainClass> list, long SchoolId, long Revenue,long Cost)
        {

            // A SchoolId of 0 is replaced with the current organisation id only under the two
            // listed VabastegiType values. Otherwise 0 is kept and grouped as its own entry.
            if (SchoolId == 0)
            {
                if (StudentTeacherManagment.STVariables.VabastegiType == StudentTeacherManagment.VabastegiTypes.Mojtama || StudentTeacherManagment.STVariables.VabastegiType == StudentTeacherManagment.VabastegiTypes.MojtamaWithNazer)
                {
                    SchoolId = ZalroNex.Properties.Settings.Default.currentOrgId;
                }

            }
            
            
            
            // When both amounts are zero, the list is returned unchanged, so no empty entry is
            // created.
            if (Revenue == 0 && Cost == 0) return list;

            // The list passed in is modified in place and also returned. For example, with
            // {SchoolId 5, Revenue 100, Cost 20}, Add(list, 5, 30, 0) leaves {5, 130, 20}.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].SchoolId == SchoolId)
                {
                    list[i].Revenue += Revenue;
                    list[i].Cost += Cost;
                    return list;
                }
            }
            AccountRemainClass ar = new AccountRemainClass();
            ar.SchoolId = SchoolId;
            ar.Revenue = Revenue;
            ar.Cost = Cost;
            list.Add(ar);
            return list;
        }
        public long SchoolId = 0;
        public long Revenue = 0;
        public long Cost = 0;

       
    }
    }
