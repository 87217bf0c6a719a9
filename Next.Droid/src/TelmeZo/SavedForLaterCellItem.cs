/*
 * Holds one saved-for-later list cell: a cell type given to the constructor and the saved item it
 * shows.
 */
using System;
using AlmeTix.Shared.Models;
using TelmeZo.Enumerations;

namespace TelmeZo
{
	public class SavedForLaterCellItem
	{
		public SavedForLaterCellType Type { get; set; }

		/// <summary>
		/// The constructor does not set this, so it stays null until assigned.
		/// </summary>
		public AppSavedItem SavedDataItem { get; set; }

		public SavedForLaterCellItem(SavedForLaterCellType savedForLaterCellType)
		{
			Type = savedForLaterCellType;
		}
	}
}
