using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.Models
{
    public static class DepartmentExtensions
    {
        /// <summary>
        /// The sale/clearance department is the one whose URL carries one of the sale URL
        /// identifiers of the content configuration.
        /// </summary>
        public static bool IsSaleClearanceDepartment(this Department department, IReadOnlyList<string> saleUrlIdentifiers)
        {
            if (department == null || saleUrlIdentifiers == null)
            {
                return false;
            }

            var url = department.Url ?? department.ApiUrl ?? string.Empty;
            return saleUrlIdentifiers.Any(id => !string.IsNullOrEmpty(id) && url.IndexOf(id, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static bool IsSaleClearanceDepartment(this Department department, IClientSession clientSession)
        {
            return department.IsSaleClearanceDepartment(clientSession?.ContentConfig?.NextUkSaleUrlIdentifiers);
        }
    }
}
