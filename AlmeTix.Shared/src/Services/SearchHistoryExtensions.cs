/*
 * Chooses a department's search bar placeholder text and the key its recent-searches list is
 * stored under. Both methods branch the same way: sale event departments first, then sale
 * clearance departments matched against the given URL identifiers, then all others, including
 * null. So a department gets an interpolated hint exactly when it gets its own history key.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Admin;

namespace AlmeTix.Shared.Services;

public static class SearchHistoryExtensions
{
    public const string RecentSearchesKey = "recentSearches";

    public static string GetSearchHint(this Department department, IReadOnlyList<string> saleUrlIdentifiers, IStringProvider stringProvider, IAdminService adminService)
    {
        if (department != null)
        {
            // Checked before clearance, so a department matching both uses the sale event
            // branding.
            if (department.IsSaleEventDepartment)
            {
                return string.Format(stringProvider.SearchBarInterpolatedHint, adminService.SaleEventBrandingName);
            }
            else if (department.IsSaleClearanceDepartment(saleUrlIdentifiers))
            {
                return string.Format(stringProvider.SearchBarInterpolatedHint, department.GetDisplayNameForPrimaryNav());
            }
            else
            {
                return stringProvider.SearchBarHint;
            }
        }
        return stringProvider.SearchBarHint;
    }

    public static string GetSearchKey(this Department department, IReadOnlyList<string> saleUrlIdentifiers, IAdminService adminService)
    {

        if (department != null)
        {
            if (department.IsSaleEventDepartment)
            {
                // For a code name of "spring", the key is "recentSearches-spring".
                return RecentSearchesKey+"-" + adminService.SaleEventCodeName;
            }
            else if (department.IsSaleClearanceDepartment(saleUrlIdentifiers))
            {
                // The key embeds the display name, so renaming the department points it at a
                // separate, empty history.
                return RecentSearchesKey + "-" + department.GetDisplayNameForPrimaryNav();
            }
            else
            {
                return RecentSearchesKey;

            }
         }
        // A null department shares the plain key with ordinary departments.
        return RecentSearchesKey;
    }

}
