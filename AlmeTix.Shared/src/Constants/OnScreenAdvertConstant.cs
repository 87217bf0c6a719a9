/*
 * Holds two parameter names and the token that marks where an on-screen advert URL is split.
 */
using System;

namespace AlmeTix.Shared.Constants
{
    public class OnScreenAdvertConstant
    {
        public const string AppDepartmentCode = "AppDepartmentCode";
        public const string Environment = "environment";
        public const string OsaPlpUrlSplitToken = "#osaplp#";
    }
}
