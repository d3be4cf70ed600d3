/*
 * Tests the competency evaluation service as resolved from the running program, over a PMS
 * database seeded in the constructor. The seed holds one appraisal detail with one period, one
 * competency with three elements, two evaluation types with different comment rules, and employee
 * 10 with managers 20 and 30, whose users are 200 and 300. Save sends two element results for one
 * employee and evaluator with a fixed evaluation date. The tests read the database back through
 * fresh scopes to check creation, editing, comment rules, approval and signature rows, and the
 * mail and notification a manager's submit produces.
 */
using BLL.PMS._IAppServices.PerformanceSystem;
using DAL.PMS;
using DAL.PMS.Entities.PerformanceSystem;
using DALTATO.Exceptions;
using Models.PMS.PerformanceSystem;
using Models.PMS.Resource;
using SharedKernel.Global;
using SharedKernel.Global.Entities;
using SharedKernel.Global.SendEmailSetting;
using SharedKernel.PMS;
using Xunit;

namespace Tests.PMS;

public class CompetencyEvaluationTests : Tests.ProgramTest
{
    /// <summary>
    /// Same folder the base class gives the program as its mail pickup directory.
    /// </summary>
    private string MailDir => Path.Combine(Folder, "mail");

    /// <summary>
    /// Seeding goes through Read, so it uses a context from its own scope.
    /// </summary>
    public CompetencyEvaluationTests() => Read(db =>
    {
        // Employee 10, at position 7, is offered element 1 (company-wide) and element 2, but not
        // element 3, which belongs to position 8. Type 1 needs a comment for degree 1 and type 2
        // for degrees 1 or 2. The track lists user types 2 then 3, which lead through employee
        // 10's managers to users 200 and 300, and the signature threshold config starts at 1.
        db.AddRange(new Evaluation { EvaluationCode = 1, Name = "Annual" }, new SubEvaluation { SubEvaluationCode = 1, Name = "Competencies" },
            new AppraisalSetting { AppraisalSettingCode = 1, EvaluationCode = 1, PYear = 2025 }, new AppraisalSettingPeriod { AppraisalSettingPeriodCode = 1, Name = "First half" },
            new EvaluationTrack { EvaluationTrackCode = 1, EvaluationTrackDetail = [new() { UserTypeCode = 2 }, new() { UserTypeCode = 3 }] },
            new AppraisalSettingDetail { AppraisalSettingDetailCode = 1, AppraisalSettingCode = 1, SubEvaluationCode = 1, CompetencyTrackCode = 1,
                AppraisalSettingPeriodDetails = [new() { AppraisalSettingPeriodCode = 1, CompetencyFromDate = new DateTime(2025, 1, 1), CompetencyToDate = new DateTime(2025, 6, 30) }] },
            new Competency { CompetencyCode = 1, Name = "Teamwork", Arabic_Name = "العمل الجماعي", CompetencyElementCompetencies = [new() { CompetencyElementCode = 1 }, new() { CompetencyElementCode = 2 }, new() { CompetencyElementCode = 3 }] },
            new CompetencyElement { CompetencyElementCode = 1, Name = "Shares", ForAllCompany = true },
            new CompetencyElement { CompetencyElementCode = 2, Name = "Leads", CompetencyElementPositions = [new() { PositionCode = 7 }] },
            new CompetencyElement { CompetencyElementCode = 3, Name = "Codes", CompetencyElementPositions = [new() { PositionCode = 8 }] },
            new CompetencySetting { CompetencySettingCode = 1, AppraisalSettingDetailCode = 1 },
            new CompetencyTypeSetting { CompetencyTypeSettingCode = 1, CompetencySettingCode = 1, CompetencyCode = 1 },
            new CompetencyTypeSettingDetail { CompetencyTypeSettingDetailCode = 1, CompetencyTypeSettingCode = 1, EvaluationTypeCode = 1, DegreeMandatoryComment = "1" },
            new CompetencyTypeSettingDetail { CompetencyTypeSettingDetailCode = 2, CompetencyTypeSettingCode = 1, EvaluationTypeCode = 2, DegreeMandatoryComment = "1,2" },
            new CompetencyManagerEvaluation { CompetencyManagerEvaluationCode = 1, CompetencyTypeSettingDetailCode = 2, ManagerEvaluatorType = 2,
                CompetencyManagerUsers = [new() { CompetencyTypeSettingDetailCode = 2, UserCode = 300, CompetencyManagerUserEmployees = [new() { EmployeeCode = 10 }] }] },
            new CompetencyManagerHierarchy { CompetencyManagerEvaluationCode = 1, CompetencyTypeSettingDetailCode = 2, UserTypeCode = 2 },
            new Employee { EmployeeCode = 10, Name = "Sara", PositionCode = 7 }, new Employee { EmployeeCode = 20, Name = "Omar" }, new Employee { EmployeeCode = 30, Name = "Huda" },
            new EmployeeManager { EmployeeCode = 10, UserTypeCode = 2, ManagerCode = 20 }, new EmployeeManager { EmployeeCode = 10, UserTypeCode = 3, ManagerCode = 30 },
            new UserType { UserTypeCode = 2, Name = "Direct manager", Arabic_Name = "المدير المباشر" }, new UserType { UserTypeCode = 3, Name = "HR manager" },
            new UserType { UserTypeCode = 51, Name = "Committee", HaveEmployee = true },
            new SecurityUser { SecurityUserCode = 100, EmployeeCode = 10, Name = "Sara" },
            new SecurityUser { SecurityUserCode = 200, EmployeeCode = 20, Name = "Omar", Email = "omar@example.com" },
            new SecurityUser { SecurityUserCode = 300, EmployeeCode = 30, Name = "Huda", Email = "huda@example.com" },
            new SharedKernel.Global.Entities.SystemMenu { SystemMenuCode = 5, Name = "Competency evaluation" },
            new ConfigParameter { ConfigKey = ConfigParametersKeys.EvaluatorNumStartCompetencySignature, ConfigValue = "1" },
            new EmailTemplate { EmailTemplateCode = 502, Subject = "Competency approval", Body = "Please sign @Model.EmployeeName's @Model.EvaluationName @Model.PYear, @Model.PeriodName from @Model.PeriodFrom" });
        // Returning the count gives Read the result value its Func needs.
        return db.SaveChanges();
    });

    /// <summary>
    /// Resolved from a new scope on each call, so every service gets its own context. The mail data
    /// is set through the interface before any call, and the cast throws if the resolved type lacks
    /// that interface.
    /// </summary>
    private IAppEmployeeCompetencyEvaluationAppService Service()
    {
        var service = Resolve<IAppEmployeeCompetencyEvaluationAppService>();
        ((ISendMailData)service).SendMailData = new SendMailData();
        return service;
    }

    /// <summary>
    /// Type is the evaluation type code, so it picks which comment rule applies. Element 1 takes
    /// the given result and comment, while element 2 always gets 4 with no comment, a degree that
    /// neither rule asks a comment for. The fixed evaluation date keeps runs off the clock.
    /// </summary>
    private void Save(byte type, int by, bool submit = false, int result = 3, string comment = null, string course = "Leadership", int employee = 10, int competency = 1) =>
        Service().SaveEmployeeCompetencyEvaluation(new CompetencyEvaluationMasterSaveDto
        {
            AppraisalSettingDetailCode = 1, PeriodCode = 1, EmployeeCode = employee, CompetencyTypeSettingCode = competency, Type = type, Submit = submit, Course = course,
            CompetencyElementEvaluationSaveList = [new() { CompetencyElementCode = 1, Result = result, Comment = comment, Submit = submit }, new() { CompetencyElementCode = 2, Result = 4, Submit = submit }]
        }, by, new DateTime(2025, 7, 1));

    /// <summary>
    /// Resolve opens a new scope per call, so each read sees what was saved rather than entities
    /// tracked by an earlier context.
    /// </summary>
    private T Read<T>(Func<PMSContext, T> read) => read(Resolve<PMSContext>());

    /// <summary>
    /// AsEnumerable moves the projection into memory, because an expression tree cannot contain a
    /// tuple literal; Single requires exactly one approval row.
    /// </summary>
    private (byte, int) Approval() => Read(db => db.Set<CompetencyApproval>().AsEnumerable().Select(p => (p.Status, p.CountEvaluatorSubmited)).Single());

    [Fact]
    public void Save_RefusesDegreeThatNeedsCommentWithoutOne()
    {
        // Type 1 refuses degree 1 without a comment, and type 2 also refuses degree 2, which type
        // 1 accepts.
        Assert.Equal(PerformanceSystemCommonRes.CompetencyEvaluationCommentMandatoryRequired, Assert.Throws<CustomException>(() => Save(1, 100, result: 1)).Message);
        Assert.Throws<CustomException>(() => Save(2, 200, result: 2));
        Save(1, 100, result: 2);
        Save(2, 200, result: 2, comment: "Ok");
        // Two elements for each of the two accepted saves make four rows.
        Assert.Equal(4, Read(db => db.Set<CompetencyElementEvaluation>().Count()));
    }

    [Fact]
    public void FirstSaveCreatesTheEvaluationAndLaterSaveEditsIt()
    {
        Save(1, 100);
        // One first save creates one row at each level, two element rows and one course row.
        Assert.Equal((1, 1, 1, 1, 2, 1), Read(db => (db.Set<AppraisalEmployeeperiod>().Count(), db.Set<AppraisalEmployeeSubEvaluation>().Count(),
            db.Set<CompetencyTypeEvaluation>().Count(), db.Set<CompetencyEvaluation>().Count(), db.Set<CompetencyElementEvaluation>().Count(), db.Set<CompetencyEvaluationCourse>().Count())));
        Save(1, 100, result: 5, course: "Speaking");
        Save(2, 200);
        Read(db =>
        {
            // Ordered by evaluator then element: user 100's edit gives 5 and 4, and user 200's
            // first save gives 3 and 4.
            Assert.Equal([5, 4, 3, 4], db.Set<CompetencyElementEvaluation>().OrderBy(p => p.EvaluationBy).ThenBy(p => p.CompetencyElementCode).Select(p => p.Result.Value));
            // The later save by user 100 replaced its course instead of adding one.
            Assert.Equal(["Speaking", "Leadership"], db.Set<CompetencyEvaluationCourse>().OrderBy(p => p.EvaluationBy).Select(p => p.Course));
            // Both evaluators share a single competency evaluation.
            return Assert.Single(db.Set<CompetencyEvaluation>());
        });
    }

    [Fact]
    public void ManagerSubmitOpensApprovalAndMailsTheFirstSigner()
    {
        // With the threshold at 1, one submit by user 200 sets status 1 and a submitted count of
        // 1.
        Save(2, 200, submit: true);
        Assert.Equal((1, 1), Approval());
        // Signers follow the track's order: user 200 at turn 0, then user 300 at turn 1.
        Assert.Equal([(200, 0), (300, 1)], Read(db => db.Set<CompetencyApprovalSignature>().OrderBy(p => p.StepNumber).AsEnumerable().Select(p => (p.UserCode, (int)p.Turn)).ToList()));
        var mail = File.ReadAllText(Assert.Single(Directory.GetFiles(MailDir, "*.eml")));
        Assert.Contains("omar@example.com", mail);
        // The mail body is quoted-printable, so its soft line breaks are removed before matching
        // the filled template.
        Assert.Contains("Please sign Sara's Annual 2025, First half from 2025-01-01", mail.Replace("=\r\n", ""));
        // The approval notification is tied to employee 20, the type-2 manager.
        Assert.Equal(20, Read(db => db.Set<Notification>().Single(p => p.EmailTemplateCode == 502).EmployeeCode));
        // Once an approval exists, another evaluator's save is refused.
        Assert.Equal(PerformanceSystemCommonRes.MsgCantSubmitHaveCompetencyApproval, Assert.Throws<CustomException>(() => Save(2, 300)).Message);
    }

    [Fact]
    public void ManagerSubmitCountsEvaluatorsUntilTheConfiguredNumber()
    {
        // With the threshold raised to 2, the first submit only counts (status 0, count 1), and
        // the second reaches 2 and sets status 1.
        Read(db => { db.Set<ConfigParameter>().Single().ConfigValue = "2"; return db.SaveChanges(); });
        Save(2, 200, submit: true);
        Assert.Equal((0, 1), Approval());
        Save(2, 300, submit: true);
        Assert.Equal((1, 2), Approval());
    }

    [Fact]
    public void ManagerSubmitRefusesTrackEmployeeWithoutUser()
    {
        // Removing user 300 leaves the type-3 manager, employee 30, with no user.
        Read(db => { db.Remove(db.Set<SecurityUser>().Find(300)); return db.SaveChanges(); });
        var error = Assert.Throws<CustomException>(() => Save(2, 200, submit: true));
        // The message names the user type whose employee has no user.
        Assert.Equal(string.Format(PerformanceSystemCommonRes.MsgEmployeeInTrackNotFound, "HR manager"), error.Message);
        // The refused submit left neither an approval nor any element results behind.
        Assert.False(Read(db => db.Set<CompetencyApproval>().Any() || db.Set<CompetencyElementEvaluation>().Any()));
    }

    [Fact]
    public void ReadsListsAndLookups()
    {
        var service = Service();
        // Before any save the list already holds elements 1 and 2, with element 3 left out by
        // position.
        Assert.Equal([1, 2], service.GetCompetencySelfEvaluation(1, 100, 1).Single().CompetencyElementEvaluationList.Select(p => p.ElementCode));
        // CheckCanSubmit stays false until evaluations exist.
        Assert.False(service.CheckCanSubmit(1, 10));
        Save(1, 100, result: 1, comment: "Rarely");
        Save(2, 200);
        var self = Service().GetCompetencySelfEvaluation(1, 100, 1).Single();
        Assert.Equal(("Teamwork", "1"), (self.CompetencyName, self.DegreeMandatoryComment));
        Assert.Equal([(1, "Shares", 1, "Rarely"), (2, "Leads", 4, null)], self.CompetencyElementEvaluationList.Select(p => (p.ElementCode, p.ElementName, p.Result.Value, p.Comment)));
        service = Service();
        Assert.True(service.CheckCanSubmit(1, 10));
        // Employee 10 is covered by setting detail 2's hierarchy and its user list, and employee
        // 20 by neither.
        Assert.Equal([2], service.GetlistCompetencyTypeSettingDetailCodeHierarchies(1, 10));
        Assert.Empty(service.GetlistCompetencyTypeSettingDetailCodeHierarchies(1, 20));
        Assert.Equal([2], service.GetSpecificUserListCompetencyTypeSettingDetailCode(1, 10));
        Assert.Empty(service.GetSpecificUserListCompetencyTypeSettingDetailCode(1, 20));
        // Employee 20 with user type 2 resolves to 200, the user linked to employee 20.
        Assert.Equal(200, service.GetEmployeeByUserType(20, 2, null));
        // Employee 0 with type 51, a null employee and the unknown type 15 all give 0 rather than
        // throwing.
        Assert.Equal((0, 0, 0), (service.GetEmployeeByUserType(0, 51, null), service.GetEmployeeByUserType(null, 2, null), service.GetEmployeeByUserType(0, 15, null)));
        Assert.Equal("Direct manager", service.GetUserTypeName(2));
        // CurrentLanguage is static, so the finally block restores it to keep later tests in
        // English.
        HeaderDataProperties.CurrentLanguage = Languages.Arabic;
        try { Assert.Equal(("المدير المباشر", "العمل الجماعي"), (service.GetUserTypeName(2), service.GetCompetencySelfEvaluation(1, 100, 1).Single().CompetencyName)); }
        finally { HeaderDataProperties.CurrentLanguage = Languages.English; }
    }

    [Fact]
    public void SecondEmployeesFirstSaveKeepsItsOwnResults()
    {
        Save(1, 100);
        // A different employee's first save creates its own rows, so employee 10 keeps 3 and
        // employee 20 has 5.
        Save(1, 200, result: 5, employee: 20);
        Assert.Equal([(10, 3), (20, 5)], Read(db => db.Set<CompetencyElementEvaluation>().Where(p => p.CompetencyElementCode == 1).AsEnumerable()
            .Select(p => (p.CompetencyEvaluation.CompetencyTypeEvaluation.AppraisalEmployeeSubEvaluation.EmployeeCode, p.Result.Value)).OrderBy(p => p).ToList()));
    }

    [Fact]
    public void EachCompetencyOfTheSettingKeepsItsOwnResults()
    {
        // A second competency and type setting 2 are added under the same competency setting.
        Read(db => { db.AddRange(new Competency { CompetencyCode = 2, Name = "Speaking" }, new CompetencyTypeSetting { CompetencyTypeSettingCode = 2, CompetencySettingCode = 1, CompetencyCode = 2 }); return db.SaveChanges(); });
        Save(1, 100);
        Save(2, 200, result: 5, competency: 2);
        // Type setting 3 is added after saves already exist and reuses competency 2.
        Read(db => { db.Add(new CompetencyTypeSetting { CompetencyTypeSettingCode = 3, CompetencySettingCode = 1, CompetencyCode = 2 }); return db.SaveChanges(); });
        Save(2, 200, result: 4, competency: 3);
        // Each type setting keeps its own evaluation: setting 1 by user 100 with 3, setting 2 by
        // user 200 with 5, and setting 3 by user 200 with 4.
        Assert.Equal([(1, 100, 3), (2, 200, 5), (3, 200, 4)], Read(db => db.Set<CompetencyElementEvaluation>().Where(p => p.CompetencyElementCode == 1).AsEnumerable()
            .Select(p => (p.CompetencyEvaluation.CompetencyTypeSettingCode, p.EvaluationBy, p.Result.Value)).OrderBy(p => p).ToList()));
    }
}
