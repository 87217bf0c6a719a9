/*
 * Loads the department list once, in the background from the constructor, and serves indexed
 * lookups over it for the menu. The load is cached in _loadTask, so later InitAsync calls share
 * the same task instead of fetching again. When the VipPreview feature is on, a last department
 * named VIP is moved to the front. DepartmentsLoadedAction runs whenever the load ends, and the
 * getters fall back to empty values until a list is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.SaleEvent.Banners;
using IBannerService = AlmeTix.Shared.SaleEvent.Banners.IBannerService;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels.NewMenuLayout;

public class DepartmentsViewModel : BaseViewModel
{
    private IReadOnlyList<Department>? _departments;
    private Task? _loadTask;
    private List<Department>? _reOrderedDepartments;
    private readonly IAsyncDepartmentDataProvider _departmentDataProvider;
    private readonly IAnalyticsService _analyticsService;
    private readonly IBannerService _bannerService;
    private readonly IFeatureService _featureService;

    public string SaleEventBannerImageName => "SearchShopNowImagePath";

    public Action? DepartmentsLoadedAction { get; set; }

    public DepartmentsViewModel(IAsyncDepartmentDataProvider departmentDataProvider, 
                                IAnalyticsService analyticsService,
                                IBannerService bannerService,
                                IFeatureService  featureService
                                )
    {
        _departmentDataProvider = departmentDataProvider;
        _analyticsService = analyticsService;
        _bannerService = bannerService;
        _featureService = featureService;
        InitAsync().FireAndForget();
    }
    
    public override Task InitAsync()
    {
        // The ??= keeps the first task, so only one fetch starts even if InitAsync is called
        // again.
        return _loadTask ??= LoadPrimaryNavigationAsync();
    }
    
    private async Task LoadPrimaryNavigationAsync()
    {
        try
        {
            var result = await _departmentDataProvider.GetDepartmentsAsync();

            if (result == null) return;
            if (_featureService.IsFeatureActive("VipPreview"))
            {
                // Only the last entry is checked; for [A, B, VIP] the copy becomes [VIP, A, B],
                // and the provider's list is left unchanged.
                var vipIndex = result.Count - 1;
                var vipDepartment = result[vipIndex];
                if (vipDepartment?.Name == "VIP")
                {
                    _reOrderedDepartments = new List<Department>(result);
                    _reOrderedDepartments.RemoveAt(vipIndex);
                    _reOrderedDepartments.Insert(0, vipDepartment);
                    _departments = _reOrderedDepartments;
                }
            }
            // Without a VIP move, _reOrderedDepartments is still null and the provider's list is
            // used directly.
            _departments = _reOrderedDepartments ?? result;

        }
        catch (Exception)
        {
        }
        finally
        {
            // Runs after success, a null result or a caught exception alike, so the listener can
            // be called with no departments stored.
            DepartmentsLoadedAction?.Invoke();

        }
    }
    
    public IReadOnlyList<Department> GetDepartments()
    {
        return _departments ?? [];
    }

    public int GetDepartmentCount()
    {
        return _departments?.Count ?? 0;
    }

    public Department? GetDepartment(int index)
    {
        return _departments?.ElementAtOrDefault(index);
    }

    public string GetDepartmentNameForIndex(int index)
    {
        var department = GetDepartment(index);
        // DisplayName is preferred and Name is the fallback; an out-of-range index gives an empty
        // string.
        return department?.DisplayName ?? department?.Name ?? string.Empty;
    }

    public string GetDepartmentUrlForIndex(int index)
    {
        return GetDepartment(index)?.Url ?? string.Empty;
    }

    public string GetDepartmentImageUrlForIndex(int index)
    {
        var department = GetDepartment(index);
        // The circular icon takes priority over the department image, and both missing gives an
        // empty string.
        return department?.CircularIcon ?? department?.DepartmentImage ?? string.Empty;
    }

    public bool IsSaleEventDepartmentBanner(int index)
    {
        var department = GetDepartment(index);
        // Uses this view model's own banner image key, so the result depends on whether the banner
        // service has an image for that key.
        return department?.IsSaleEventDepartment == true && _bannerService.GetCurrentEventImageUrl(SaleEventBannerImageName) != null;
    }
}
