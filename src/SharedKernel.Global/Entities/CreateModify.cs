/*
 * Audit stamp entity. Being owned, it has no key of its own and is stored with the entity that
 * contains it.
 */
using Microsoft.EntityFrameworkCore;

namespace SharedKernel.Global.Entities
{
    [Owned]
    public class CreateModify
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
