/*
 * Audit stamp shape for creation and modification, with a factory that fills one half based on the
 * fill option.
 */
using static SharedKernel.Global.DALTATOFramework.DALTATOFramework;

namespace SharedKernel.Global.Dto
{
    public class CreateModifyDto
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// OnCreate fills CreatedBy and CreationDate and leaves the modification pair null. Any
        /// other option fills only the modification pair, so CreatedBy stays 0 and CreationDate
        /// stays DateTime.MinValue.
        /// </summary>
        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions fillOptions)
        {
            if (fillOptions == FillOptions.OnCreate)
                return new CreateModifyDto { CreatedBy = actionBy, CreationDate = actionDate };
            return new CreateModifyDto { ModifiedBy = actionBy, ModificationDate = actionDate };
        }
    }
}
