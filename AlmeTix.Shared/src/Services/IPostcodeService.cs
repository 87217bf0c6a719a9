/*
 * Declares an async address lookup by house name and postcode, returning a read-only list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Services
{
    public interface IPostcodeService
    {
        Task<IReadOnlyList<PostcodeResponse>> GetAddress(string houseName, string postCode);
    }
}
