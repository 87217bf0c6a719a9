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

        /// <summary>
        /// The sale/clearance department when it is not the clearance one.
        /// </summary>
        public static bool IsSaleDepartment(this Department department, IReadOnlyList<string> saleUrlIdentifiers) =>
            department.IsSaleClearanceDepartment(saleUrlIdentifiers) && !department.IsClearanceDepartment();

        public static bool IsClearanceDepartment(this Department department) =>
            string.Equals(department?.Name, "clearance", StringComparison.OrdinalIgnoreCase);

        public static bool IsSaleClearanceDepartment(this Department department, IClientSession clientSession)
        {
            return department.IsSaleClearanceDepartment(clientSession?.ContentConfig?.NextUkSaleUrlIdentifiers);
        }
    }
}
