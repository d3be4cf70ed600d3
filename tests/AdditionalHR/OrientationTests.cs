/*
 * Runs the orientation services against seeded data: an orientation's files and subtitles, an
 * employee's current orientations, questions and closing, and the grading of answers by question
 * type. Answer sends one answer per template in seed order, and Grades reads the stored grades
 * back in that order, so the tests compare grades by position.
 */
using BLL.AdditionalHR.IAppSerivce.Orientations;
using DAL.AdditionalHR.Entities;
using DAL.AdditionalHR.Entities.Orientations;
using DALTATO.Exceptions;
using Models.AdditionalHR.Orientation;
using SharedKernel.Global;
using SharedKernel.Global.Resource;
using Xunit;

namespace Tests.AdditionalHR;

public class OrientationTests : AdditionalHRTestBase
{
IOrientationAppService Orientations => Service<IOrientationAppService>();
IEmployeeOrientationAppService EmployeeOrientations => Service<IEmployeeOrientationAppService>();

    public OrientationTests()
    {
        var now = DateTime.Now;
        // Templates should get codes 1 to 6 in this order, which matches Answer's type list 2, 3,
        // 4, 5, 7, 1; orientation 2's display window ended two days ago.
        Seed(
            new Orientation { OrientationCode = 1, Name = "Welcome", OrientationFiles = { new() { FileName = "a.mp4" }, new() { FileName = "b.pdf" } } },
            new Orientation { OrientationCode = 2 },
            new OrientationsFilesSubtitle { OrientationFileCode = 1, FileName = "a.vtt" },
            new EmployeeOrientation { OrientationCode = 1, EmployeCode = 7, DisplayOrientationFromDate = now.AddDays(-1), DisplayOrientationToDate = now.AddDays(1) },
            new EmployeeOrientation { OrientationCode = 2, EmployeCode = 7, DisplayOrientationFromDate = now.AddDays(-9), DisplayOrientationToDate = now.AddDays(-2) },
            new QuestionTemplate { QuestionTypeCode = 2, Name = "Closed", Arabic_Name = "م" },
            new QuestionTemplate { QuestionTypeCode = 3 },
            new QuestionTemplate { QuestionTypeCode = 4 },
            new QuestionTemplate { QuestionTypeCode = 5, Name = "Choice", MultiChoiceAnswers = { new() { AnswerDescription = "Yes", IsTrue = true }, new() { AnswerDescription = "No" } } },
            new QuestionTemplate { QuestionTypeCode = 7, RankingAnswers = { new() { RankingAnswerCorrect = 2 }, new() { RankingAnswerCorrect = 1 } } },
            new QuestionTemplate { QuestionTypeCode = 1 },
            new ClosedAnswer { QuestionTemplateCode = 1, AnswerValue = 1 });
        // These rows are saved as a second batch because they refer to template and file codes
        // that the first batch created; each AnswerGrade is what a correct answer earns.
        Seed(
            new NumRangeAnswer { QuestionTemplateCode = 2, FromNumber = 10, ToNumber = 20 },
            new DateRangeAnswer { QuestionTemplateCode = 3, FromDate = new DateTime(2024, 1, 1), ToDate = new DateTime(2024, 12, 31) },
            new OrientationsQuestion { OrientationCode = 1, OrientationFileCode = 1, QuestionTemplateCode = 1, AnswerGrade = 5 },
            new OrientationsQuestion { OrientationCode = 1, OrientationFileCode = 2, QuestionTemplateCode = 4, AnswerGrade = 5 },
            new OrientationsQuestion { OrientationCode = 1, QuestionTemplateCode = 2, AnswerGrade = 2 },
            new OrientationsQuestion { OrientationCode = 1, QuestionTemplateCode = 3, AnswerGrade = 3 },
            new OrientationsQuestion { OrientationCode = 1, QuestionTemplateCode = 5, AnswerGrade = 4 },
            new OrientationsQuestion { OrientationCode = 1, QuestionTemplateCode = 6, AnswerGrade = 5 });
    }

/// <summary>
/// Every answer carries IsTrue and grade 50, yet no stored grade is ever 50, so the service grades
/// the answers itself.
/// </summary>
void Answer(params string[] answers) => EmployeeOrientations.SaveOrientationQuestionAnswer(answers.Select((answer, i) => new OrientationQuestionAnswerDto
        { OrientationCode = 1, EmployeCode = 7, QuestionTemplateCode = i + 1, QuestionTypeCode = new[] { 2, 3, 4, 5, 7, 1 }[i], QuestionAnswer = answer, IsTrue = true, AnswerGrade = 50 }).ToList());

decimal[] Grades() => Context.Set<OrientationQuestionAnswer>().OrderBy(a => a.QuestionTemplateCode).AsEnumerable().Select(a => a.AnswerGrade).ToArray();

    [Fact]
    public void AnOrientationIsReadWithItsFilesAndSubtitles()
    {
        // Files come back in seed order; an unknown orientation throws CustomException with the
        // no-data message.
        Assert.Equal(["a.mp4", "b.pdf"], Orientations.GetById(1).OrientationFiles.Select(f => f.FileName));
        Assert.Equal(CommonRes.MsgNoData, Assert.Throws<CustomException>(() => Orientations.GetById(9)).Message);
        Assert.Equal("a.vtt", Orientations.GetOrientationSubtitledFiles(1).Single().FileName);
    }

    [Fact]
    public void AnEmployeeSeesAnswersAndClosesAnOrientation()
    {
        // Only orientation 1 is current for employee 7.
        Assert.Equal("Welcome", EmployeeOrientations.GetAll(7).Single().Orientation.Name);
        Answer("1");
        // Clearing the tracker makes the reads below load the saved answer from the database.
        Context.ChangeTracker.Clear();

        // With 1 as the last argument, only template 1 comes back, the question on file 1, with
        // its Arabic name, the saved answer and grade 5.
        var question = EmployeeOrientations.GetOrientationQuestion(Languages.Arabic, 1, 7, 1).Single();
        Assert.Equal(("م", "1", 5m), (question.QuestionName, question.QuestionAnswer, question.AnswerGrade));
        // With null, index 1 is template 4, the second question seeded; it is still unanswered.
        var choice = EmployeeOrientations.GetOrientationQuestion(Languages.English, 1, 7, null)[1];
        Assert.Equal(("Choice", null), (choice.QuestionName, choice.QuestionAnswer));
        Assert.Equal(["Yes", "No"], choice.LstMultiChoiceAnswerModel.Select(a => a.AnswerDescription));

        // Closing is kept per orientation and employee; employee 9 has no assignment and gets the
        // no-data message.
        Assert.False(EmployeeOrientations.IsEmployeOrientationClosed(1, 7));
        EmployeeOrientations.SetEmployeeOrientationRead(1, 7, DateTime.Today);
        Assert.True(EmployeeOrientations.IsEmployeOrientationClosed(1, 7));
        Assert.Equal(CommonRes.MsgNoData, Assert.Throws<CustomException>(() => EmployeeOrientations.IsEmployeOrientationClosed(1, 9)).Message);
    }

    [Fact]
    public void AnswersAreGradedByQuestionTypeAndReplaced()
    {
        // Closed answer 1 equals value 1 for 5; 25 is outside 10 to 20 for 0; the 2024 date is
        // inside its range for 3; choice 2 gets 0; ranking 2,1 is right for 4; the type 1 answer
        // gets 0.
        Answer("1", "25", "2024-06-01", "2", "2,1", "Yes");
        Assert.Equal([5m, 0m, 3m, 0m, 4m, 0m], Grades());
        // The second round replaces the first, so there are still six rows: 15 lies in 10 to 20
        // for 2, and choice 1 earns 5; 0, the 2025 date and ranking 1,2 all miss.
        Answer("0", "15", "2025-01-01", "1", "1,2", "Yes");
        Assert.Equal([0m, 2m, 0m, 5m, 0m, 0m], Grades());
    }
}
