/*
 * Reads orientation data through the unit of work's repositories. GetById returns one orientation,
 * with its files, mapped to a DTO by AutoMapper. GetOrientationSubtitledFiles copies the subtitle
 * rows of a single orientation file into DTOs by hand. The two methods share no state beyond the
 * injected unit of work and mapper.
 */
using AutoMapper;
using BLL.AdditionalHR.IAppSerivce.Orientations;
using DAL.AdditionalHR;
using DAL.AdditionalHR.Entities.Orientations;
using DAL.AdditionalHR.UnitOfWork;
using Microsoft.EntityFrameworkCore;
using Models.AdditionalHR.Orientation;
using SharedKernel.Global.Resource;
using DALTATO.Exceptions;

namespace BLL.AdditionalHR.AppService.Orientations;

public class OrientationAppService(IUnitOfWork unitOfWork, IMapper mapper) : IOrientationAppService
{
    private readonly IUnitOfWork _unitOfWork = unitOfWork;
    private readonly IMapper _mapper = mapper;

    public DAL.Recruitment.LogData LogData { get; set; }

    public OrientationDto GetById(int id)
    {
        // Include loads OrientationFiles in the same query so the mapper has them. FirstOrDefault
        // takes the first row whose OrientationCode equals id, or null.
        var data = _unitOfWork.Repository<Orientation>().GetAllQueryable().Include(p => p.OrientationFiles).Where(p => p.OrientationCode == id).FirstOrDefault();
        // A missing orientation is reported as a CustomException carrying the no-data message
        // instead of a null result.
        if (data == null)
        {
            throw new CustomException(CommonRes.MsgNoData);
        }
        return _mapper.Map<Orientation, OrientationDto>(data);
    }

    public List<OrientationsFilesSubtitleDto> GetOrientationSubtitledFiles(int orientationFileCode)
    {
        var orientationFilesSubtitles = new List<OrientationsFilesSubtitleDto>();
        // ToList runs the query once. A file code with no subtitles gives an empty list, not an
        // exception.
        var orientationFilesSubtitlesDB = _unitOfWork.Repository<OrientationsFilesSubtitle>().GetAllQueryable().Where(p => p.OrientationFileCode == orientationFileCode).ToList();
        foreach (var orientationFilesSubtitle in orientationFilesSubtitlesDB)
        {
            orientationFilesSubtitles.Add(new OrientationsFilesSubtitleDto()
            {
                OrientationFileCode = orientationFilesSubtitle.OrientationFileCode,
                FileName = orientationFilesSubtitle.FileName,
                LanguageId = orientationFilesSubtitle.LanguageId,
                FileTranslationCode = orientationFilesSubtitle.FileTranslationCode,
            });
        }
        return orientationFilesSubtitles;
    }
}
