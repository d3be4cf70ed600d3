/*
 * Shared performance-system entities: employees with their position, section and level codes,
 * their managers per user type, user types, key-value configuration, email templates and
 * notifications that carry a template code and their own text.
 */
using System.ComponentModel.DataAnnotations;
using SharedKernel.Global.Entities;

namespace DAL.PMS.Entities.PerformanceSystem
{
    public class Employee
    {
        [Key]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int PositionCode { get; set; }
        public int SectionCode { get; set; }
        public int LevelCode { get; set; }
    }

    /// <summary>
    /// One row per employee and user type gives that employee's manager of that kind;
    /// AppEmployeeEvaluationRepo reads ManagerCode from here.
    /// </summary>
    public class EmployeeManager
    {
        [Key]
        public int EmployeeManagerCode { get; set; }
        public int EmployeeCode { get; set; }
        public int UserTypeCode { get; set; }
        public int ManagerCode { get; set; }
    }


    public class UserType
    {
        [Key]
        public int UserTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? HaveEmployee { get; set; }
    }

    public class ConfigParameter
    {
        [Key]
        public int ConfigParameterCode { get; set; }
        /// <summary>
        /// Looked up by GetConfigParameterValueByKey, which returns the ConfigValue of the first
        /// matching row.
        /// </summary>
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }

    public class EmailTemplate
    {
        [Key]
        public int EmailTemplateCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }

    public class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int EmailTemplateCode { get; set; }
        public int EntityCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Subject and Body are stored on the notification itself, next to the template code it
        /// refers to.
        /// </summary>
        public string Subject { get; set; }
        public string Body { get; set; }
        public CreateModify Audit { get; set; }
    }
}
