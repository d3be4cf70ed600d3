/*
 * Defines employee-side orientation operations: listing an employee's orientations, fetching
 * questions with an optional file code, saving answers, marking one read with a closing date, and
 * checking closure.
 */
using Models.AdditionalHR.Orientation;
using SharedKernel.Global;

namespace BLL.AdditionalHR.IAppSerivce.Orientations;

public interface IEmployeeOrientationAppService : ILogData
{
    List<EmployeeOrientationDto> GetAll(int employeCode);

    int SaveOrientationQuestionAnswer(List<OrientationQuestionAnswerDto> questionLst);

    int SetEmployeeOrientationRead(int orientationCode, int employeeCode, DateTime closingDate);

    List<OrientationsQuestionDto> GetOrientationQuestion(Languages languageId, int orientaionCode, int employeeCode, int? orientationFileCode);

    bool IsEmployeOrientationClosed(int orientaionCode, int employeCode);
}
