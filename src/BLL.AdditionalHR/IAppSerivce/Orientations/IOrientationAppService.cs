/*
 * Defines reading an orientation by id and listing the subtitle files of one orientation file.
 */
using Models.AdditionalHR.Orientation;

namespace BLL.AdditionalHR.IAppSerivce.Orientations;

public interface IOrientationAppService : ILogData
{
    OrientationDto GetById(int id);

    List<OrientationsFilesSubtitleDto> GetOrientationSubtitledFiles(int orientationFileCode);
}
