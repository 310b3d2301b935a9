using System.Collections.Generic;
using static IO.Swagger.Model.ClientPost;
using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
    /// <summary>
    /// Pairs a person reference with a role string.
    /// </summary>
    public interface IPersonReferenceWithRole
    {
        /// <summary>
        /// PersonReference scheme with an associated role
        /// </summary>
        PersonReferenceModel PersonReference { get; }

        /// <summary>
        /// Role
        /// </summary>
        string Role { get; }
    }

    /// <summary>
    /// One page of person references, used by paged person lists.
    /// </summary>
    public interface IPersonReferencePage
    {
        /// <summary>
        /// A collection containing personReferences
        /// </summary>
        IList<PersonReferenceModel> PersonReferences { get; }

        /// <summary>
        /// Page number of this current list
        /// </summary>
        int PageNumber { get; }

        /// <summary>
        /// True when no further page follows, so paging should stop after this one.
        /// </summary>
        bool IsLast { get; }
    }
}
