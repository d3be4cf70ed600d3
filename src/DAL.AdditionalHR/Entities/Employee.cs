/*
 * Minimal employee and employee filter entities for the AdditionalHR database, each keyed by an
 * integer code.
 */
using System.ComponentModel.DataAnnotations;

namespace DAL.AdditionalHR.Entities
{
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }

    public class EmployeeRuleFilter
    {
        [Key]
        public int EmployeeRuleFilterId { get; set; }
        public string EmployeeFilter { get; set; }
    }
}
