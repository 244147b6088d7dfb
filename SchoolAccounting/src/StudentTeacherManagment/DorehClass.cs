/*
 * Plain data holders: DorehClass keeps one Doreh record with its date range, per-student cost and
 * DorehState. Its students list holds DorehStudentClass rows, each linked back by DorehId and
 * StudentId.
 */
using System.Collections.Generic;

namespace StudentTeacherManagment
{
    public class DorehClass
    {
        public long ID;
        public long SchoolId;
        public long FiscalYearId;
        public long DorehTypeId;
        public long StartDate;
        public long EndDate;
        public long StudentCost;
        public long docId ;
        public DorehStates DorehState;
        public string Comment;
        public List<DorehStudentClass> students;
    }

    public class DorehStudentClass
    {
        public long ID;
        public long DorehId;
        public long StudentId;
        public long Amount ;
        public long Rebate;
        public long Paymented;
    }
}
