/*
 * User record with names; rules starts as an empty list, so it is not null right after
 * construction.
 */
using System.Collections.Generic;

namespace common
{
    public class UserDetail
    {
        public string Username;
        public string FirstName;
        public string LastName;
        public List<Rules> rules = new List<Rules>();
    }
}
