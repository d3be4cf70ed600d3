/*
 * Security user and system menu entities, each keyed by its code.
 */
using System.ComponentModel.DataAnnotations;

namespace SharedKernel.Global.Entities
{
    public class SecurityUser
    {
        [Key]
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The three user fields match the column types the recruitment migration adds to
        /// SecurityUser: a nullable string, a nullable int, and a non-null int that defaults to 0.
        /// </summary>
        public int? EmployeeCode { get; set; }
        public int UserTypeCode { get; set; }
    }

    public class SystemMenu
    {
        [Key]
        public int SystemMenuCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
