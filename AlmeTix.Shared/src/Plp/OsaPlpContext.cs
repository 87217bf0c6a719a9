using System.Collections.Generic;
using AlmeTix.Shared.Constants;
using AlmeTix.Shared.Plp.Item;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Makes the product list's advert tile from the ad unit and department last set, the
    /// department going to the advert as its "AppDepartmentCode" target.
    /// </summary>
    public class OsaPlpContext : IOsaPlpContext
    {
        private readonly IFeatureService _featureService;
        private string _adUnitId;
        private string _departmentCode;

        public OsaPlpContext(IFeatureService featureService)
        {
            _featureService = featureService;
        }

        public bool IsFeatureActive => _featureService.IsFeatureActive(FeatureConstants.OnScreenAdvertising);

        public BasePlpItem CreateOsaPlpItem() => new GoogleAdPlpItem
        {
            AdUnitId = _adUnitId,
            CustomTargets = new Dictionary<string, string> { [OnScreenAdvertConstant.AppDepartmentCode] = _departmentCode ?? string.Empty }
        };

        public void SetCreativeInfo(string adUnitId, string departmentCode)
        {
            _adUnitId = adUnitId;
            _departmentCode = departmentCode;
        }
    }
}
