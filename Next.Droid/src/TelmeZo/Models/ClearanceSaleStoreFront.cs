/*
 * Pairs a storefront's homepage content with its list of departments.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Models;

namespace TelmeZo.Models
{
    public class ClearanceSaleStoreFront
    {
        public HomePageContentStorefront Storefront { get; set; }
        public List<Department> Departments { get; set; }
    }
}
