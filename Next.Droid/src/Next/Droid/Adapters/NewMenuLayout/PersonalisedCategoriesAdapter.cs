/*
 * Shows a titled section containing a horizontally scrolling row of category buttons nested inside
 * an outer recycler list. The outer holder styles its title and itself and gives the nested list a
 * horizontal layout manager. Each call to its Update builds a new adapter over the given links.
 * That adapter creates one button holder per link, and every button reports its row position to
 * the same callback passed down from the outer holder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters.NewMenuLayout;

/// <summary>
/// Holds one category button; styling and the click handler are set once at creation, because
/// holders are reused and only the text changes on each bind.
/// </summary>
public class PersonalisedCategoryItemViewHolder : RecyclerView.ViewHolder
{
    private readonly Button _categoryButton;
    private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
    
    public PersonalisedCategoryItemViewHolder(View itemView, Action<int> personalisedCategoryPressedAction) : base(itemView)
    {
        _categoryButton = itemView.FindViewById<Button>(Resource.Id.PersonalisedCategoryButton);
        _buttonStyleApplicator.ApplyStyle(_categoryButton, "PersonalisedCategoryItemButton");
        // The handler is attached once per holder rather than per bind, so LayoutPosition is read
        // at click time to get the row currently shown, not the first one bound.
        _categoryButton.Click += (s, e) =>
        {
            var position = LayoutPosition;
            personalisedCategoryPressedAction(position);
        };
    }

    public void Update(PersonalisedContentLink contentLink)
    {
        _categoryButton.Text = contentLink.Title;
    }
}

public class PersonalisedCategoriesViewHolder : RecyclerView.ViewHolder
{
    private readonly TextView _titleText;
    private readonly RecyclerView _recyclerView;
    private readonly Action<int> _personalisedCategoryPressedAction;
    private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
    private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
    
    public PersonalisedCategoriesViewHolder(View itemView, Context context, Action<int> personalisedCategoryPressedAction) : base(itemView)
    {

        _titleText = itemView.FindViewById<TextView>(Resource.Id.PersonalisedCategoryTitleText);
        _labelStyleApplicator.ApplyStyle(_titleText, "PersonalisedCategoryTitleLabel");

        _recyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.PersonalisedCategoryRecylerView);
        // Horizontal with reverseLayout false, so the first link appears at the start edge of the
        // row.
        var layoutManager = new LinearLayoutManager(context, LinearLayoutManager.Horizontal, false);
        
        _viewStyleApplicator.ApplyStyle(itemView, "PersonalisedCategoryView");

        // Null-conditional, so if the inflated layout has no nested list, both setup here and
        // later Update calls skip it without error.
        _recyclerView?.SetLayoutManager(layoutManager);
        
        _personalisedCategoryPressedAction = personalisedCategoryPressedAction;
    }
    
    public void Update(IReadOnlyList<PersonalisedContentLink> personalisedCategoryModels)
    {
       // A fresh adapter replaces the old one on every call; it keeps the caller's list by
       // reference, so the callback's index refers to positions in that list.
       var adapter = new PersonalisedCategoriesAdapter(personalisedCategoryModels, _personalisedCategoryPressedAction);
       
       _recyclerView?.SetAdapter(adapter);
    }
}

public class PersonalisedCategoriesAdapter : RecyclerView.Adapter
{
    private readonly IReadOnlyList<PersonalisedContentLink> _categories;
    private readonly Action<int> _personalisedCategoryPressedAction;

    public PersonalisedCategoriesAdapter(IReadOnlyList<PersonalisedContentLink> categories, Action<int> personalisedCategoryPressedAction)
    {
        _categories = categories;
        _personalisedCategoryPressedAction = personalisedCategoryPressedAction;
    }

    public override int ItemCount => _categories.Count;
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // The cast holds because OnCreateViewHolder ignores viewType and only ever builds this
        // holder type.
        var viewHolder = (PersonalisedCategoryItemViewHolder)holder;
        
        viewHolder.Update(_categories[position]);
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        return new PersonalisedCategoryItemViewHolder(
            LayoutInflater.From(parent.Context).Inflate(Resource.Layout.PersonalisedCategoryItemLayout,
                parent, false), _personalisedCategoryPressedAction);
    }
}
