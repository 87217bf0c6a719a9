/*
 * Presents a list of departments as navigation bar rows in a RecyclerView and tracks which one is
 * selected and which one is highlighted. A click on a row goes from the view holder to
 * NavigationViewHolder_OnClick, which sets SelectedDepartment. That setter refreshes only the
 * affected rows and raises SelectedDepartmentChanged. Changing HighlightedDepartment redraws every
 * row. OnBindViewHolder works out each row's selected and highlighted flags from this shared
 * state, and two feature flags can turn both flags off.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.Common;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace Next.Droid
{
  public class NavigationBarAdapter : RecyclerView.Adapter
  {
    public delegate void SelectedDepartmentChangedHandler(Department selectedDepartment);
    private Department _selectedDepartment;
    private Department _highlightedDepartment;
    private NavigationBarViewHolder _navigationViewHolder;
    private readonly float _textPadding;
    /// <summary>
    /// Holds the list object passed to the constructor, not a copy, so later changes to that list
    /// show up in ItemCount and binding.
    /// </summary>
    public readonly List<Department> Departments;
    private readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
    private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

    public event SelectedDepartmentChangedHandler SelectedDepartmentChanged;

    public Department PreviousDepartment { get; set; }

    public Department HighlightedDepartment
    {
      get => _highlightedDepartment;
      set
      {
        _highlightedDepartment = value;
        // The row that was highlighted before is not tracked, so every row is rebound to clear the
        // old highlight.
        NotifyDataSetChanged();
      }
    }

    public Department SelectedDepartment
    {
      get => _selectedDepartment;
      set
      {
        // Both indexes are read before the fields change, so previousIndex refers to the row
        // selected until now. Example: with [A,B,C], B selected and A previous, selecting C gives
        // previousIndex 1 and newIndex 2, and B becomes PreviousDepartment.
        var previousIndex = _selectedDepartment == null ? -1 : Departments.IndexOf(_selectedDepartment);
        // When the selection is cleared, the row of PreviousDepartment is refreshed instead, read
        // before it is overwritten below.
        var newIndex = value == null
          ? Departments.IndexOf(PreviousDepartment)
          : Departments.IndexOf(value);

        // Clearing the selection also forgets the previous department.
        PreviousDepartment = value == null ? null : _selectedDepartment;
        _selectedDepartment = value;

        if (previousIndex != -1)
        {
          NotifyItemChanged(previousIndex);
        }

        if (newIndex != -1)
        {
          NotifyItemChanged(newIndex);
        }

        // When both indexes match, for example when B is reselected (1 and 1) or neither row is
        // found (-1 and -1), subscribers receive null first and then the current selection.
        if (previousIndex == newIndex) SelectedDepartmentChanged?.Invoke(null);
        if (SelectedDepartmentChanged != null) SelectedDepartmentChanged(_selectedDepartment);
      }
    }

    public override int ItemCount => Departments.Count;

    public NavigationBarAdapter(List<Department> departments, float textPadding)
    {
      Departments = departments;
      _textPadding = textPadding;
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.home_nav_item, parent, false);
      _navigationViewHolder = new NavigationBarViewHolder(itemView, (int)_textPadding, NavigationViewHolder_OnClick);
      return _navigationViewHolder;
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      var viewHolder = holder as NavigationBarViewHolder;
      var department = Departments[position];
      var isSelected = department == SelectedDepartment;
      var isHighlighted = false;

      // IndexOf returns -1 for a department not in the list, and that never equals a valid
      // position.
      if (_highlightedDepartment != null && Departments.IndexOf(HighlightedDepartment) == position)
      {
        isHighlighted = true;
      }

      if (_highlightedDepartment == null)
      {
        isHighlighted = false;
      }

      // When both flags are active, no row is drawn as selected or highlighted.
      if (_featureService.IsFeatureActive("NewMenuLayout", null)
        && _featureService.IsFeatureActive("AndroidTabBar", null))
      {
        isSelected = false;
        isHighlighted = false;
      }

      viewHolder.Update(department, isSelected, isHighlighted);
      viewHolder.ItemView.Invalidate();
    }

    private void NavigationViewHolder_OnClick(bool isSelected, int position)
    {
      if (position > -1)
      {
        // A click reporting a deselected state clears the selection rather than choosing another
        // department.
        SelectedDepartment = isSelected ? Departments[position] : null;
      }
    }
  }
}
