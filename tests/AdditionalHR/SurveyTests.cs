/*
 * Runs the survey type, survey category and employee survey services: saving, editing, searching
 * with paging, deleting, refusing duplicate names and deletes of rows still in use, and which
 * surveys an employee sees and may edit. Search turns quick search on only when text is given.
 * Refused returns the message of the CustomException a save must throw. SeedEmployeeSurveys, Edit
 * and SavedAnswer share one answered survey between the last two tests.
 */
using BLL.AdditionalHR.IAppSerivce.Survey;
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.Entities.Survey;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using Models.AdditionalHR.Survey;
using Models.AdditionalHR.Survey.Resource;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Entities;
using Xunit;

namespace Tests.AdditionalHR;

public class SurveyTests : AdditionalHRTestBase
{
ISurveyTypeAppService Types => Service<ISurveyTypeAppService>();
ISurveyCategoryAppService Categories => Service<ISurveyCategoryAppService>();
IEmployeeSurveyAppService EmployeeSurveys => Service<IEmployeeSurveyAppService>();

static QuickSearchDto Search(string text, int page, int size) =>
        new() { IsQuickSearch = text != null, SrchQuickSearch = text, PagingRequest = new PagingRequest { PageNumber = page, PageSize = size } };

static string Refused(Action save) => Assert.Throws<CustomException>(save).Message;

    [Fact]
    public void SurveyTypesAreListedSearchedSavedAndDeleted()
    {
        Seed(new SurveyCategory { Name = "Work", Arabic_Name = "ع" }, new SurveyCategory { Name = "Life", Arabic_Name = "ح" });
        Types.Save(new SurveyTypeDto { Name = "A review", Arabic_Name = "س", SurveyTypeCategories = [new() { SurveyCategoryCode = 1 }] });
        // WithoutCategories makes the service drop the category list that was sent, as the empty
        // list read back below shows.
        Types.Save(new SurveyTypeDto { Name = "B review", Arabic_Name = "خ", WithoutCategories = true, SurveyTypeCategories = [new() { SurveyCategoryCode = 2 }] });
        // Editing type 1 keeps its own Arabic name without a duplicate refusal, and it replaces
        // category 1 with category 2.
        Types.Save(new SurveyTypeDto { SurveyTypeCode = 1, Name = "C review", Arabic_Name = "س", SurveyTypeCategories = [new() { SurveyCategoryCode = 2 }] }, 1);

        var type = Types.GetById(1);
        Assert.Equal(("C review", 2), (type.Name, type.SurveyTypeCategories.Single().SurveyCategoryCode));
        // Page 2 of size 1 over the two matching types holds B review, and TotalCount counts both
        // of them, not just the page.
        var page = Types.GetAllSearch(Search("review", 2, 1));
        Assert.Equal(("B review", 2), (page.Items.Single().Name, page.TotalCount));
        Assert.Equal("B review", Types.GetSurveyTypesWithoutCategories().Single().Name);
        Assert.Empty(Types.GetById(2).SurveyTypeCategories);
        Types.Delete(2);
        Assert.Equal(["C review"], Types.GetAll().Select(t => t.Name));
    }

    [Fact]
    public void SurveyCategoriesAreListedSearchedSavedAndDeleted()
    {
        Categories.Save(new SurveyCategoryDto { Name = "Work", Arabic_Name = "ع" });
        Categories.Save(new SurveyCategoryDto { Name = "Life", Arabic_Name = "ح" });
        // Editing category 2 keeps its code and replaces both of its names.
        Categories.Save(new SurveyCategoryDto { SurveyCategoryCode = 2, Name = "Health", Arabic_Name = "ص" }, 2);

        Assert.Equal("Health", Categories.GetById(2).Name);
        // Quick search matches the Arabic name too.
        Assert.Equal(2, Categories.GetAllSearch(Search("ص", 1, 10)).Items.Single().SurveyCategoryCode);
        Categories.Delete(1);
        Assert.Equal(["Health"], Categories.GetAll().Select(c => c.Name));
    }

    [Fact]
    public void ATypeOrCategoryInUseIsNotDeleted()
    {
        Seed(new SurveyCategory { Name = "Work" });
        Seed(new SurveyType { SurveyTypeCode = 1, Name = "Annual", SurveyTypeCategories = [new() { SurveyCategoryCode = 1 }] }, new Survey { Name = "Pulse", SurveyTypeCode = 1 });
        // A survey still uses type 1, so the database refuses the delete.
        Assert.Throws<DbUpdateException>(() => Types.Delete(1));
        // The refused delete stays tracked on the shared context; clearing it keeps the next
        // SaveChanges from trying it again.
        Context.ChangeTracker.Clear();
        // Category 1 is still linked to type 1, so its delete is refused as well.
        Assert.Throws<DbUpdateException>(() => Categories.Delete(1));
        Context.ChangeTracker.Clear();
        // Both refusals left the survey, the type-category link and the category stored.
        Assert.Equal(("Pulse", 1, 1), (Context.Set<Survey>().Single().Name, Context.Set<SurveyTypeCategory>().Count(), Context.Set<SurveyCategory>().Count()));
    }

    [Fact]
    public void ANameOrArabicNameAlreadyUsedIsRefused()
    {
        Types.Save(new SurveyTypeDto { Name = "Annual", Arabic_Name = "س" });
        Categories.Save(new SurveyCategoryDto { Name = "Work", Arabic_Name = "ع" });

        // Each kind checks its own names: a repeated English name and a repeated Arabic name give
        // different messages.
        Assert.Equal(SurveyRes.NameAlreadyExist, Refused(() => Types.Save(new SurveyTypeDto { Name = "Annual", Arabic_Name = "ج" })));
        Assert.Equal(SurveyRes.ArabicNameAlreadyExist, Refused(() => Types.Save(new SurveyTypeDto { Name = "New", Arabic_Name = "س" })));
        Assert.Equal(SurveyRes.NameAlreadyExist, Refused(() => Categories.Save(new SurveyCategoryDto { Name = "Work", Arabic_Name = "ج" })));
        Assert.Equal(SurveyRes.ArabicNameAlreadyExist, Refused(() => Categories.Save(new SurveyCategoryDto { Name = "New", Arabic_Name = "ع" })));
    }

void SeedEmployeeSurveys()
    {
        // These users are only added here; the SaveChanges inside the Seed call below stores them
        // with the rest.
        foreach (var employee in new[] { 7, 8 })
            Context.Add(new SecurityUser { SecurityUserCode = employee * 10, EmployeeCode = employee });
        // The filter texts select Sara or Omar, so surveys 1 and 3 go to employee 7 and survey 2
        // goes to employee 8.
        Seed(new Employee { EmployeeCode = 7, Name = "Sara" }, new Employee { EmployeeCode = 8, Name = "Omar" },
            new EmployeeRuleFilter { EmployeeRuleFilterId = 1, EmployeeFilter = "Name = 'Sara'" },
            new EmployeeRuleFilter { EmployeeRuleFilterId = 2, EmployeeFilter = "Name = 'Omar'" },
            new SurveyType { SurveyTypeCode = 1 },
            new Survey { Name = "Pulse May", SurveyTypeCode = 1, EmployeeRuleFilterId = 1 },
            new Survey { Name = "Exit", SurveyTypeCode = 1, EmployeeRuleFilterId = 2 },
            new Survey { Name = "Pulse June", SurveyTypeCode = 1, EmployeeRuleFilterId = 1 });
        // Employee 7 answers survey 1, which creates employee survey 1 and answer 1, the row that
        // Edit targets.
        EmployeeSurveys.AddSurveyEmployeeAnswer([new() { SurveyCode = 1, QuestionTemplateCode = 4, QuestionAnswer = "Yes" }], 7);
        Context.ChangeTracker.Clear();
    }

/// <summary>
/// Changes answer 1 to No, acting as the given employee; only employee 7 owns that answer.
/// </summary>
int Edit(int employeeCode) => EmployeeSurveys.EditSurveyEmployeeAnswer(
        [new() { EmployeeSurveyQuestionAnswerCode = 1, EmployeeSurveyCode = 1, QuestionTemplateCode = 4, QuestionAnswer = "No" }], employeeCode);

string SavedAnswer()
    {
        // Clearing first makes the read return the stored value, not an instance changed in
        // memory.
        Context.ChangeTracker.Clear();
        return Context.Set<EmployeeSurveyQuestionAnswer>().Single().QuestionAnswer;
    }

    [Fact]
    public void EmployeeSurveysAreListedAnsweredAndEdited()
    {
        SeedEmployeeSurveys();
        // Employee 7 sees surveys 1 and 3, both named Pulse; page 2 of size 1 holds survey 3, and
        // TotalCount counts 2.
        var page = EmployeeSurveys.GetEmployeeSurveys(7, Search("Pulse", 2, 1));
        Assert.Equal((3, 2), (page.Items.Single().SurveyCode, page.TotalCount));
        // With no search text, employee 8 sees only survey 2.
        Assert.Equal([2], EmployeeSurveys.GetEmployeeSurveys(8, Search(null, 1, 10)).Items.Select(s => s.SurveyCode));

        var employeeSurvey = Context.Set<EmployeeSurvey>().Single();
        Assert.Equal((1, 7, 1), (employeeSurvey.SurveyCode, employeeSurvey.EmployeeCode, Context.Set<EmployeeSurveyQuestionAnswer>().Single().EmployeeSurveyCode));
        Edit(7);
        Assert.Equal("No", SavedAnswer());
    }

    [Fact]
    public void AnAnswerOfAnotherEmployeeIsNotEdited()
    {
        SeedEmployeeSurveys();
        // Employee 8 does not own the answer, so the edit throws and the stored answer stays Yes.
        Assert.Throws<UnauthorizedAccessException>(() => Edit(8));
        Assert.Equal("Yes", SavedAnswer());
    }
}
