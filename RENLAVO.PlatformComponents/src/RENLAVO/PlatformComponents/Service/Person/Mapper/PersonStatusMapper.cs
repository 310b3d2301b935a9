/*
 * Pairs the client person-status values REGISTERED and DELETED with the service PersonStatus
 * values through one shared Default instance, which the reference mapper uses when building stored
 * person references.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Person.Model;
using IO.Swagger.Model;
using PersonStatusEnum = IO.Swagger.Model.ClientPersonReference.PersonStatusEnum;

namespace RENLAVO.PlatformComponents.Service.Person.Mapper
{
    internal sealed class PersonStatusMapper : EnumMapper<PersonStatusEnum, PersonStatus>
    {
        public static readonly EnumMapper<PersonStatusEnum, PersonStatus>
            Default = new PersonStatusMapper
            {
                {PersonStatusEnum.REGISTERED, PersonStatus.Registered},
                {PersonStatusEnum.DELETED, PersonStatus.Deleted},
            };
    }
}
