/*
 * Ties one account id and one school id to a list of Shahrie ids.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class ShahrieAccountsClass
    {
        public long AccountId;
        public long SchoolId;
        public List<long> ShahrieIds = new List<long>();
       
    }
}
