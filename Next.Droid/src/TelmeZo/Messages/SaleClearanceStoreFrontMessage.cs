/*
 * Carries a search type and an optional category list, both taken from constructor arguments. The
 * Undefined property initialiser is always overwritten by the constructor argument, which itself
 * defaults to Undefined. Departments can be replaced later; SearchType cannot.
 */
using System.Collections.Generic;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;


namespace TelmeZo.Messages
{
    /// <summary>
    /// Departments defaults to null when none are passed. SearchType defaults to Undefined.
    /// </summary>
    public class SaleClearanceStoreFrontMessage : ITinyMessage
    {
        public object Sender { get; private set; }
        public SearchType SearchType { get; private set; } = SearchType.Undefined;
        public List<Category> Departments { get; set; }

        public SaleClearanceStoreFrontMessage(SearchType searchType = SearchType.Undefined, List<Category> departments = null)
        {
            this.SearchType = searchType;
            this.Departments = departments;
        }
    }
}
