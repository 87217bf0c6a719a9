/*
 * Looks up service labels in a read-only table that the constructor fills once, and turns each
 * accepted label into a spaced display name. The path runs from ProcessCategoryMappings, which
 * walks the caller's list from the end, to GetCategoryNameForSyteLabel for each item's Label, and
 * from there to AddSpacesToPascalCasedText for the chosen name. A null from the lookup step is the
 * one signal that an item is dropped, so the three methods depend on each other through that
 * convention. CategoryMappings is the only state, is never written after construction, and the
 * public methods only read it.
 */
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Services.Syte;
using System.Linq;
using System.Diagnostics;
using System.Text;

namespace AlmeTix.Shared.VisualSearch
{
    /// <summary>
    /// Turns service labels into display names and removes labels that have no usable mapping.
    /// Apart from the table built at construction, it keeps no state. ProcessCategoryMappings
    /// changes the list it is given.
    /// </summary>
    public class VisualSearchCategoryService : IVisualSearchCategoryService
    {
        /// <summary>
        /// Set once in the constructor and never replaced, because the property has only a getter.
        /// It is keyed by the label exactly as the service returns it.
        /// </summary>
        public IReadOnlyDictionary<string, VisualSearchCategoryMapping> CategoryMappings { get; }

        /// <summary>
        /// Takes no arguments, so every instance ends up with an equal table, and no other member
        /// assigns CategoryMappings. Once this returns, the property is non-null and holds the same
        /// dictionary instance for the object's lifetime. Both public methods can therefore be
        /// called in any order, any number of times.
        /// </summary>
        public VisualSearchCategoryService()
        {
            // The whole table is built again for each new instance. A duplicate key in
            // LoadCategoryMappings makes this constructor throw.
            CategoryMappings = LoadCategoryMappings();
        }

        /// <summary>
        /// Returns the display name for a label, or null when the label is blank, unknown,
        /// excluded, or mapped to a blank name. The result is never an empty string, because blank
        /// names are filtered out before spacing and spacing only adds characters.
        /// </summary>
        public string GetCategoryNameForSyteLabel(string label)
        {
            // The blank check has to stay in front of ContainsKey. Dictionary.ContainsKey throws
            // ArgumentNullException for a null key, and the short-circuit && is what keeps a null
            // label from reaching it. The lookup uses the dictionary's default comparer, which is
            // ordinal and case-sensitive, and the label is not trimmed. So "dresses" and "Dresses
            // " find no entry and come back as null, just like labels that are empty or whitespace
            // only.
            if (!string.IsNullOrWhiteSpace(label) && CategoryMappings.ContainsKey(label))
            {
                // The indexer cannot throw KeyNotFoundException here, because ContainsKey has just
                // found the key. The value stored under it can still be null, which the next check
                // handles.
                var categoryMapping = CategoryMappings[label];

                // An entry that is null or has a blank NextCategoryName is treated the same as a
                // missing label. Because of this, AddSpacesToPascalCasedText never receives blank
                // text from this method. An excluded entry also returns null even though it has a
                // name: "Hammer" gives null, the same as an unknown label.
                if (categoryMapping != null && !string.IsNullOrWhiteSpace(categoryMapping.NextCategoryName) &&
                    !categoryMapping.ExcludeFromVisualSearch)
                {
                    // The shown name can differ from the label: "ArmoiresWardrobes" gives
                    // "Wardrobe" and "LipsMakeup" gives "Lipstick". Several labels can also share
                    // one name. "Rompers" and "Jumpsuits" both give "Jumpsuits", and
                    // "WindowsCurtain" and "Curtains" both give "Curtains".
                    var name = CategoryMappings[label].NextCategoryName;
                    // Spacing is applied to the returned string on every call. The
                    // NextCategoryName stored in the table is not changed. For example,
                    // "CoffeeGrinder" gives "Coffee Grinder", while "Bikini Bottoms" is already
                    // spaced and passes through unchanged.
                    name = AddSpacesToPascalCasedText(name);
                    // A null result is what tells ProcessCategoryMappings to remove the item, so
                    // this branch must only return text that should be shown.
                    return name;
                }
            }

            // If we don't have a mapping for this category or it should be excluded, return null.
            return null;
        }

        /// <summary>
        /// Process a list of syte visual search objects to determine which of the labeled categories are valid mappings on
        /// their categories to navigate the user to.
        /// </summary>
        /// <param name="visualSearchObjects">The list of SyteVisualSearchObject's returned from the Syte API response.</param>
        /// <returns>The list of mappings with updated display values, without the labels that aren't a valid navigable category.</returns>
        public List<SyteVisualSearchObject> ProcessCategoryMappings(List<SyteVisualSearchObject> visualSearchObjects)
        {
            // We iterate backwards so we can remove labels that aren't a valid category without messing up the index.
            for (var i = visualSearchObjects.Count - 1; i >= 0; i--)
            {
                // The null-forgiving operator only silences the nullable warning. At run time
                // MappedLabel still receives null for labels that are unmapped or excluded, and
                // the removal check below depends on that null. Every item's MappedLabel is
                // overwritten, so any value it held before is lost. This includes items that are
                // then removed, so a caller holding a reference to a removed object will see null
                // in its MappedLabel. The list must not be null and must not contain null items,
                // or Count or Label throws NullReferenceException.
                visualSearchObjects[i].MappedLabel = GetCategoryNameForSyteLabel(visualSearchObjects[i].Label)!;

                // This case is to remove all category mappings from the list that don't have a mapping for them so we can show the next search tile instead if there is one.
                if (visualSearchObjects[i].MappedLabel == null)
                {
                    // Removing at i only shifts the elements after i, and the backward loop has
                    // already visited them. Nothing is skipped or visited twice, and the items
                    // that remain keep their relative order. Items that map to the same display
                    // name are not merged, so both stay in the list.
                    visualSearchObjects.RemoveAt(i);
                }
            }

            // This is the same list instance the caller passed in, now shortened in place. For
            // example, labels ["Dresses", "Hammer", "Unknown", "LipsMakeup"] leave two items,
            // "Dresses" mapped to "Dresses" and "LipsMakeup" mapped to "Lipstick", in that order.
            // "Hammer" is excluded and "Unknown" has no entry. An empty list skips the loop and
            // comes back empty.
            return visualSearchObjects;
        }

        /// <summary>
        /// Returns a new dictionary on each call. It is called only from the constructor.
        /// </summary>
        private IReadOnlyDictionary<string, VisualSearchCategoryMapping> LoadCategoryMappings()
        {
            // The collection initializer calls Add for each entry. A repeated key therefore throws
            // ArgumentException here, which makes the constructor fail, so every key must be
            // unique. Keys are matched ordinally and case-sensitively, so "general" matches only
            // the all-lowercase label. Only the key is used for lookup. SyteCategoryName repeats
            // the key but is not read by any code in this class, so changing it alone does not
            // change which label matches. NextCategoryName is the text that is shown after
            // spacing. It may already contain spaces, because AddSpacesToPascalCasedText does not
            // add a second one. Setting ExcludeFromVisualSearch to true drops the label exactly as
            // if it had no entry. Entry order has no effect on lookup.
            return new Dictionary<string, VisualSearchCategoryMapping>()
            {
                {
                    "AirConditioner", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AirConditioner",
                        NextCategoryName = "AirConditioner",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "AirConditioners", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AirConditioners",
                        NextCategoryName = "AirConditioners",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "AllShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AllShoes",
                        NextCategoryName = "AllShoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "AllSwimwear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AllSwimwear",
                        NextCategoryName = "AllSwimwear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Allbags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Allbags",
                        NextCategoryName = "Allbags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "AnimalPrint", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AnimalPrint",
                        NextCategoryName = "AnimalPrint",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "AnyOtherObject", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "AnyOtherObject",
                        NextCategoryName = "AnyOtherObject",
                        ExcludeFromVisualSearch = true 
                    }
                },
                {
                    "Armchairs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Armchairs",
                        NextCategoryName = "Armchairs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ArmoiresWardrobes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ArmoiresWardrobes",
                        NextCategoryName = "Wardrobe",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Art", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Art",
                        NextCategoryName = "Art",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Audio", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Audio",
                        NextCategoryName = "Audio",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BBQ", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BBQ",
                        NextCategoryName = "BBQ",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Backpacks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Backpacks",
                        NextCategoryName = "Backpacks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BadmintonBalls", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BadmintonBalls",
                        NextCategoryName = "BadmintonBalls",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Bags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bags",
                        NextCategoryName = "Bags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Ballerina", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ballerina",
                        NextCategoryName = "Ballerina",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Balls", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Balls",
                        NextCategoryName = "Balls",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bangles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bangles",
                        NextCategoryName = "Bangles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Barstools", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Barstools",
                        NextCategoryName = "Barstools",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BaseballBats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BaseballBats",
                        NextCategoryName = "BaseballBats",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "BasketballHoop", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BasketballHoop",
                        NextCategoryName = "BasketballHoop",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Bathmat", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bathmat",
                        NextCategoryName = "Bathmat",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BathroomFittings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BathroomFittings",
                        NextCategoryName = "BathroomFittings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BathroomVanities", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BathroomVanities",
                        NextCategoryName = "BathroomVanities",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BathroomVanity", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BathroomVanity",
                        NextCategoryName = "BathroomVanity",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Beachwear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Beachwear",
                        NextCategoryName = "Beachwear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BeanBags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BeanBags",
                        NextCategoryName = "BeanBags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bedding", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bedding",
                        NextCategoryName = "Bedding",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Beds", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Beds",
                        NextCategoryName = "Beds",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Belts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Belts",
                        NextCategoryName = "Belts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Benches", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Benches",
                        NextCategoryName = "Benches",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bicycles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bicycles",
                        NextCategoryName = "Bicycles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BikerShorts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BikerShorts",
                        NextCategoryName = "BikerShorts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Blankets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Blankets",
                        NextCategoryName = "Blankets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Blazers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Blazers",
                        NextCategoryName = "Blazers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Blenders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Blenders",
                        NextCategoryName = "Blenders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BlushBronzer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BlushBronzer",
                        NextCategoryName = "BlushBronzer",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BodyCreams", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BodyCreams",
                        NextCategoryName = "BodyCreams",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bolero", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bolero",
                        NextCategoryName = "Bolero",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bolt", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bolt",
                        NextCategoryName = "Bolt",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Bolts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bolts",
                        NextCategoryName = "Bolts",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Bookends", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bookends",
                        NextCategoryName = "Bookends",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Boots", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Boots",
                        NextCategoryName = "Boots",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bottles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bottles",
                        NextCategoryName = "Bottles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bowls", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bowls",
                        NextCategoryName = "Bowls",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bracelets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bracelets",
                        NextCategoryName = "Bracelets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Bras", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Bras",
                        NextCategoryName = "Bras",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "BreadMakers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "BreadMakers",
                        NextCategoryName = "BreadMakers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cabinets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cabinets",
                        NextCategoryName = "Cabinets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Camera", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Camera",
                        NextCategoryName = "Camera",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cameras", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cameras",
                        NextCategoryName = "Cameras",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Candleholders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Candleholders",
                        NextCategoryName = "Candleholders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Candles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Candles",
                        NextCategoryName = "Candles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CandlesCandleHolders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CandlesCandleHolders",
                        NextCategoryName = "CandlesCandleHolders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CapsulesCoffeeMachines", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CapsulesCoffeeMachines",
                        NextCategoryName = "CapsulesCoffeeMachines",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cardigans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cardigans",
                        NextCategoryName = "Cardigans",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CeilingLighting", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CeilingLighting",
                        NextCategoryName = "CeilingLighting",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Chainsaw", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Chainsaw",
                        NextCategoryName = "Chainsaw",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Chaises", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Chaises",
                        NextCategoryName = "Chaises",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Charms", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Charms",
                        NextCategoryName = "Charms",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ChefKnifes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ChefKnifes",
                        NextCategoryName = "ChefKnifes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ChemexCoffeeMakers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ChemexCoffeeMakers",
                        NextCategoryName = "ChemexCoffeeMakers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Clocks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Clocks",
                        NextCategoryName = "Clocks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Clutches", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Clutches",
                        NextCategoryName = "Clutches",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Coatracks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Coatracks",
                        NextCategoryName = "Coatracks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Coats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Coats",
                        NextCategoryName = "Coats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoatsJacketsSuits", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoatsJacketsSuits",
                        NextCategoryName = "CoatsJacketsSuits",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoffeeAppliances", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoffeeAppliances",
                        NextCategoryName = "CoffeeAppliances",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoffeeGrinder", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoffeeGrinder",
                        NextCategoryName = "CoffeeGrinder",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoffeeGrinders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoffeeGrinders",
                        NextCategoryName = "CoffeeGrinders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoffeeTables", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoffeeTables",
                        NextCategoryName = "CoffeeTables",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ComputerTVMonitors", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ComputerTVMonitors",
                        NextCategoryName = "ComputerTVMonitors",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Concealer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Concealer",
                        NextCategoryName = "Concealer",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Console", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Console",
                        NextCategoryName = "Console",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CookingUtensils", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CookingUtensils",
                        NextCategoryName = "CookingUtensils",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cookware", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cookware",
                        NextCategoryName = "Cookware",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CosmeticsGoods", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CosmeticsGoods",
                        NextCategoryName = "CosmeticsGoods",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CoverUps", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CoverUps",
                        NextCategoryName = "CoverUps",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Crib", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Crib",
                        NextCategoryName = "Crib",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CrossTrainers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CrossTrainers",
                        NextCategoryName = "CrossTrainers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cufflinks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cufflinks",
                        NextCategoryName = "Cufflinks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cuffs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cuffs",
                        NextCategoryName = "Cuffs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Cups", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Cups",
                        NextCategoryName = "Cups",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Curtains", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Curtains",
                        NextCategoryName = "Curtains",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "CuttingBoards", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "CuttingBoards",
                        NextCategoryName = "CuttingBoards",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Dangles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Dangles",
                        NextCategoryName = "Dangles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Decor", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Decor",
                        NextCategoryName = "Decor",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Desks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Desks",
                        NextCategoryName = "Desks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DesktopOvens", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DesktopOvens",
                        NextCategoryName = "DesktopOvens",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Dinnerware", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Dinnerware",
                        NextCategoryName = "Dinnerware",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DiscWeights", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DiscWeights",
                        NextCategoryName = "DiscWeights",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Dishwashers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Dishwashers",
                        NextCategoryName = "Dishwashers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Door", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Door",
                        NextCategoryName = "Door",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DoorHandle", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DoorHandle",
                        NextCategoryName = "DoorHandle",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DoorHandles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DoorHandles",
                        NextCategoryName = "DoorHandles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Doormat", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Doormat",
                        NextCategoryName = "Doormat",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Doors", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Doors",
                        NextCategoryName = "Doors",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DorsayShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DorsayShoes",
                        NextCategoryName = "D'orsay Shoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DrainPart", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DrainPart",
                        NextCategoryName = "DrainPart",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "DrainParts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DrainParts",
                        NextCategoryName = "DrainParts",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "DressShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DressShoes",
                        NextCategoryName = "DressShoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Dresses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Dresses",
                        NextCategoryName = "Dresses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Drill", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Drill",
                        NextCategoryName = "Drill",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Drills", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Drills",
                        NextCategoryName = "Drills",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DripCoffeeMaker", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DripCoffeeMaker",
                        NextCategoryName = "DripCoffeeMaker",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "DripCoffeeMakers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DripCoffeeMakers",
                        NextCategoryName = "DripCoffeeMakers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Dumbells", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Dumbells",
                        NextCategoryName = "Dumbells",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "DupattaShawl", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "DupattaShawl",
                        NextCategoryName = "DupattaShawl",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Earrings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Earrings",
                        NextCategoryName = "Earrings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EasternTrousers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EasternTrousers",
                        NextCategoryName = "EasternTrousers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EngagementRings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EngagementRings",
                        NextCategoryName = "EngagementRings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EspressoMachines", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EspressoMachines",
                        NextCategoryName = "EspressoMachines",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ExerciseMachines", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ExerciseMachines",
                        NextCategoryName = "ExerciseMachines",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EyeCreams", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EyeCreams",
                        NextCategoryName = "EyeCreams",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EyeMakeup", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EyeMakeup",
                        NextCategoryName = "EyeMakeup",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "EyebrowMakeup", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "EyebrowMakeup",
                        NextCategoryName = "EyebrowMakeup",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Eyeglasses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Eyeglasses",
                        NextCategoryName = "Eyeglasses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Eyewear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Eyewear",
                        NextCategoryName = "Eyewear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FaceCreams", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FaceCreams",
                        NextCategoryName = "FaceCreams",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FaceMakeup", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FaceMakeup",
                        NextCategoryName = "FaceMakeup",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FaceMasks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FaceMasks",
                        NextCategoryName = "FaceMasks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FaceWash", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FaceWash",
                        NextCategoryName = "FaceWash",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FanHeater", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FanHeater",
                        NextCategoryName = "FanHeater",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Fans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fans",
                        NextCategoryName = "Fans", 
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FashionAccessories", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FashionAccessories",
                        NextCategoryName = "FashionAccessories",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Fasteners", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fasteners",
                        NextCategoryName = "Fasteners",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Fingerless", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fingerless",
                        NextCategoryName = "Fingerless",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Fireplace", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fireplace",
                        NextCategoryName = "Fireplace",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Fireplaces", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fireplaces",
                        NextCategoryName = "Fireplaces",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FitnessGloves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FitnessGloves",
                        NextCategoryName = "FitnessGloves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FlatSandals", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FlatSandals",
                        NextCategoryName = "FlatSandals",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FlatShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FlatShoes",
                        NextCategoryName = "FlatShoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FloorLighting", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FloorLighting",
                        NextCategoryName = "FloorLighting",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FoodProcessors", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FoodProcessors",
                        NextCategoryName = "FoodProcessors",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FootballGoals", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FootballGoals",
                        NextCategoryName = "FootballGoals",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Footstools", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Footstools",
                        NextCategoryName = "Footstools",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FrenchPresses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FrenchPresses",
                        NextCategoryName = "FrenchPresses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "FrisbeesAndBoomerangs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "FrisbeesAndBoomerangs",
                        NextCategoryName = "FrisbeesAndBoomerangs",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Fryers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Fryers",
                        NextCategoryName = "Fryers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GardenShed", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GardenShed",
                        NextCategoryName = "GardenShed",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GardenSheds", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GardenSheds",
                        NextCategoryName = "GardenSheds",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GardenTools", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GardenTools",
                        NextCategoryName = "GardenTools",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GardenTrowel", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GardenTrowel",
                        NextCategoryName = "GardenTrowel",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GardenTrowels", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GardenTrowels",
                        NextCategoryName = "GardenTrowels",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GarterBelts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GarterBelts",
                        NextCategoryName = "GarterBelts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GateFence", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GateFence",
                        NextCategoryName = "GateFence",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "GateFences", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GateFences",
                        NextCategoryName = "GateFences",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Gladiator", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Gladiator",
                        NextCategoryName = "Gladiator",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Glasses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Glasses",
                        NextCategoryName = "Glasses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Gloves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Gloves",
                        NextCategoryName = "Gloves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "GlovesAndMittens", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "GlovesAndMittens",
                        NextCategoryName = "GlovesAndMittens",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HairAccessories", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HairAccessories",
                        NextCategoryName = "HairAccessories",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HairBands", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HairBands",
                        NextCategoryName = "HairBands",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HairCare", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HairCare",
                        NextCategoryName = "HairCare",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Hairpins", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Hairpins",
                        NextCategoryName = "Hairpins",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Hammer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Hammer",
                        NextCategoryName = "Hammer",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Hammers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Hammers",
                        NextCategoryName = "Hammers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "HandMixer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HandMixer",
                        NextCategoryName = "HandMixer",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HandMixers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HandMixers",
                        NextCategoryName = "HandMixers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HandTools", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HandTools",
                        NextCategoryName = "HandTools",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Handbags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Handbags",
                        NextCategoryName = "Handbags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Handsaw", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Handsaw",
                        NextCategoryName = "Handsaw",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "HardwareNail", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HardwareNail",
                        NextCategoryName = "HardwareNail",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "HatchetAxe", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HatchetAxe",
                        NextCategoryName = "HatchetAxe",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Hats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Hats",
                        NextCategoryName = "Hats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HeadPhones", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HeadPhones",
                        NextCategoryName = "HeadPhones",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Headband", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Headband",
                        NextCategoryName = "Headband",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HeatingCooling", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HeatingCooling",
                        NextCategoryName = "HeatingCooling",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HeelSandals", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HeelSandals",
                        NextCategoryName = "HeelSandals",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HeelShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HeelShoes",
                        NextCategoryName = "HeelShoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Helmets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Helmets",
                        NextCategoryName = "Helmets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HiddenUnderJacket", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HiddenUnderJacket",
                        NextCategoryName = "HiddenUnderJacket",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HiddenUnderJackets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HiddenUnderJackets",
                        NextCategoryName = "HiddenUnderJackets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HomeAppliances", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HomeAppliances",
                        NextCategoryName = "HomeAppliances",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HomeMaintenance", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HomeMaintenance",
                        NextCategoryName = "HomeMaintenance",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Hoops", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Hoops",
                        NextCategoryName = "Hoops",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "HoseNozzle", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HoseNozzle",
                        NextCategoryName = "HoseNozzle",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "HutchDesks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "HutchDesks",
                        NextCategoryName = "HutchDesks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "IndoorSeats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "IndoorSeats",
                        NextCategoryName = "IndoorSeats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "InvisibleBra", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "InvisibleBra",
                        NextCategoryName = "InvisibleBra",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "IslandsAndCarts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "IslandsAndCarts",
                        NextCategoryName = "IslandsAndCarts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Jackets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Jackets",
                        NextCategoryName = "Jackets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "JacketsAndCardigans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "JacketsAndCardigans",
                        NextCategoryName = "JacketsAndCardigans",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Jars", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Jars",
                        NextCategoryName = "Jars",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Jeans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Jeans",
                        NextCategoryName = "Jeans",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Joggers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Joggers",
                        NextCategoryName = "Joggers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Juicers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Juicers",
                        NextCategoryName = "Juicers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Jumpsuits", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Jumpsuits",
                        NextCategoryName = "Jumpsuits",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Kaftans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Kaftans",
                        NextCategoryName = "Kaftans",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Kettlebells", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Kettlebells",
                        NextCategoryName = "Kettlebells",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Kettles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Kettles",
                        NextCategoryName = "Kettles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "KeyChains", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KeyChains",
                        NextCategoryName = "KeyChains",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Kimonos", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Kimonos",
                        NextCategoryName = "Kimonos",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "KitchenAccessories", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KitchenAccessories",
                        NextCategoryName = "KitchenAccessories",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "KitchenAppliances", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KitchenAppliances",
                        NextCategoryName = "KitchenAppliances",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "KitchenVents", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KitchenVents",
                        NextCategoryName = "KitchenVents",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "KneePads", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KneePads",
                        NextCategoryName = "KneePads",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "KnifeBlocks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "KnifeBlocks",
                        NextCategoryName = "KnifeBlocks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Kurtas", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Kurtas",
                        NextCategoryName = "Kurtas",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Ladder", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ladder",
                        NextCategoryName = "Ladder",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Ladders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ladders",
                        NextCategoryName = "Ladders",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Laptop", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Laptop",
                        NextCategoryName = "Laptop",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Laptops", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Laptops",
                        NextCategoryName = "Laptops",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "LaundryHampers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LaundryHampers",
                        NextCategoryName = "LaundryHampers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "LawnMower", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LawnMower",
                        NextCategoryName = "LawnMower",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "LawnMowers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LawnMowers",
                        NextCategoryName = "LawnMowers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "LeafBlower", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LeafBlower",
                        NextCategoryName = "LeafBlower",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "LeafBlowers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LeafBlowers",
                        NextCategoryName = "LeafBlowers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Leggings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Leggings",
                        NextCategoryName = "Leggings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Lighting", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Lighting",
                        NextCategoryName = "Lighting",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "LipsMakeup", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "LipsMakeup",
                        NextCategoryName = "Lipstick",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "MakeUpBag", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "MakeUpBag",
                        NextCategoryName = "MakeUpBag",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Makeup", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Makeup",
                        NextCategoryName = "Makeup",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "MakeupPrimer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "MakeupPrimer",
                        NextCategoryName = "MakeupPrimer",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "MakeupVanities", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "MakeupVanities",
                        NextCategoryName = "MakeupVanities",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Mascara", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Mascara",
                        NextCategoryName = "Mascara",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "MensUnderwear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "MensUnderwear",
                        NextCategoryName = "MensUnderwear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Microwaves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Microwaves",
                        NextCategoryName = "Microwaves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Mirrors", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Mirrors",
                        NextCategoryName = "Mirrors",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Mittens", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Mittens",
                        NextCategoryName = "Mittens",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Mixers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Mixers",
                        NextCategoryName = "Mixers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "MokaPots", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "MokaPots",
                        NextCategoryName = "MokaPots",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Mugs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Mugs",
                        NextCategoryName = "Mugs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "NailPolish", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NailPolish",
                        NextCategoryName = "NailPolish",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Necklaces", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Necklaces",
                        NextCategoryName = "Necklaces",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Neclesses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Neclesses",
                        NextCategoryName = "Neclesses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "NightMorning", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NightMorning",
                        NextCategoryName = "NightMorning",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "NightMorningDresses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NightMorningDresses",
                        NextCategoryName = "Dressing Gowns",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Nightstands", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Nightstands",
                        NextCategoryName = "Nightstands",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Nightwear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Nightwear",
                        NextCategoryName = "Nightwear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "NippleCover", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NippleCover",
                        NextCategoryName = "NippleCover",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "NutScrew", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NutScrew",
                        NextCategoryName = "NutScrew",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "NutScrews", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "NutScrews",
                        NextCategoryName = "NutScrews",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "OfficeChair", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "OfficeChair",
                        NextCategoryName = "OfficeChair",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Onesies", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Onesies",
                        NextCategoryName = "Onesies",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "OutdoorSeats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "OutdoorSeats",
                        NextCategoryName = "OutdoorSeats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Ovens", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ovens",
                        NextCategoryName = "Ovens",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PackagedGoods", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PackagedGoods",
                        NextCategoryName = "PackagedGoods",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Panties", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Panties",
                        NextCategoryName = "Panties",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PatioHeater", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PatioHeater",
                        NextCategoryName = "PatioHeater",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PatioHeaters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PatioHeaters",
                        NextCategoryName = "PatioHeaters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Pendant", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Pendant",
                        NextCategoryName = "Pendant",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Perfumes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Perfumes",
                        NextCategoryName = "Perfumes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PersonalCare", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PersonalCare",
                        NextCategoryName = "PersonalCare",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PhoneCovers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PhoneCovers",
                        NextCategoryName = "PhoneCovers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Phones", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Phones",
                        NextCategoryName = "Phones",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PhonesAndTablets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PhonesAndTablets",
                        NextCategoryName = "PhonesAndTablets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Pillows", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Pillows",
                        NextCategoryName = "Pillows",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PipeFitting", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PipeFitting",
                        NextCategoryName = "PipeFitting",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PipeFittings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PipeFittings",
                        NextCategoryName = "PipeFittings",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Planters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Planters",
                        NextCategoryName = "Planters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Plates", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Plates",
                        NextCategoryName = "Plates",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Pliers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Pliers",
                        NextCategoryName = "Pliers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Plumbing", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Plumbing",
                        NextCategoryName = "Plumbing",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PlumbingSiphon", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PlumbingSiphon",
                        NextCategoryName = "PlumbingSiphon",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PlumbingSiphons", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PlumbingSiphons",
                        NextCategoryName = "PlumbingSiphons",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Plunger", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Plunger",
                        NextCategoryName = "Toilet Brush ",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Plungers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Plungers",
                        NextCategoryName = "Toilet Brushes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Poncho", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Poncho",
                        NextCategoryName = "Poncho",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PortableFan", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PortableFan",
                        NextCategoryName = "PortableFan",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PouchBag", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PouchBag",
                        NextCategoryName = "PouchBag",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PouchBags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PouchBags",
                        NextCategoryName = "PouchBags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Poufs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Poufs",
                        NextCategoryName = "Pouffes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PowerHandsaw", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PowerHandsaw",
                        NextCategoryName = "PowerHandsaw",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PowerHandsaws", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PowerHandsaws",
                        NextCategoryName = "PowerHandsaws",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PowerTools", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PowerTools",
                        NextCategoryName = "PowerTools",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PullUpBars", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PullUpBars",
                        NextCategoryName = "PullUpBars",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "PulloverAndShirts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PulloverAndShirts",
                        NextCategoryName = "PulloverAndShirts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Pumps", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Pumps",
                        NextCategoryName = "Pumps",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "PunchingBags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "PunchingBags",
                        NextCategoryName = "PunchingBags",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "RacketBags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RacketBags",
                        NextCategoryName = "RacketBags",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Rackets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Rackets",
                        NextCategoryName = "Rackets",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "RadiatorHeater", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RadiatorHeater",
                        NextCategoryName = "RadiatorHeater",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RadiatorHeaters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RadiatorHeaters",
                        NextCategoryName = "RadiatorHeaters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Rake", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Rake",
                        NextCategoryName = "Rake",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Rakes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Rakes",
                        NextCategoryName = "Rakes",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Ranges", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ranges",
                        NextCategoryName = "Ranges",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Refrigerators", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Refrigerators",
                        NextCategoryName = "Refrigerators",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RiceCookers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RiceCookers",
                        NextCategoryName = "RiceCookers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Rings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Rings",
                        NextCategoryName = "Rings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Robes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Robes",
                        NextCategoryName = "Robes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RobotVacuumCleaner", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RobotVacuumCleaner",
                        NextCategoryName = "RobotVacuumCleaner",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RobotVacuumCleaners", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RobotVacuumCleaners",
                        NextCategoryName = "RobotVacuumCleaners",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Rompers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Rompers",
                        NextCategoryName = "Jumpsuits",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RoomDividers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RoomDividers",
                        NextCategoryName = "RoomDividers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "RootWeeder", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RootWeeder",
                        NextCategoryName = "RootWeeder",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "RootWeeders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RootWeeders",
                        NextCategoryName = "RootWeeders",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "RugsCarpets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "RugsCarpets",
                        NextCategoryName = "RugsCarpets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SaltAndPepperShakers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SaltAndPepperShakers",
                        NextCategoryName = "SaltAndPepperShakers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sandals", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sandals",
                        NextCategoryName = "Sandals",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sander", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sander",
                        NextCategoryName = "Sander",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Sanders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sanders",
                        NextCategoryName = "Sanders",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "SanitaireWare", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SanitaireWare",
                        NextCategoryName = "SanitaireWare",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "SareeBlouses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SareeBlouses",
                        NextCategoryName = "SareeBlouses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sarees", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sarees",
                        NextCategoryName = "Sarees",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SatinTops", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SatinTops",
                        NextCategoryName = "SatinTops",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Saws", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Saws",
                        NextCategoryName = "Saws",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Scarf", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Scarf",
                        NextCategoryName = "Scarf",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Scarves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Scarves",
                        NextCategoryName = "Scarves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Scooters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Scooters",
                        NextCategoryName = "Scooters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Screw", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Screw",
                        NextCategoryName = "Screw",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "ScrewEye", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ScrewEye",
                        NextCategoryName = "ScrewEye",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "ScrewEyes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ScrewEyes",
                        NextCategoryName = "ScrewEyes",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Screwdriver", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Screwdriver",
                        NextCategoryName = "Screwdriver",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Screwdrivers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Screwdrivers",
                        NextCategoryName = "Screwdrivers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Screws", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Screws",
                        NextCategoryName = "Screws",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Scrunchies", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Scrunchies",
                        NextCategoryName = "Scrunchies",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Seats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Seats",
                        NextCategoryName = "Seats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Secateur", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Secateur",
                        NextCategoryName = "Secateur",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Secateurs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Secateurs",
                        NextCategoryName = "Secateurs",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "SectionalSofas", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SectionalSofas",
                        NextCategoryName = "SectionalSofas",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SequinSkirt", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SequinSkirt",
                        NextCategoryName = "SequinSkirt",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Serums", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Serums",
                        NextCategoryName = "Serums",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Serveware", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Serveware",
                        NextCategoryName = "Serveware",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sets",
                        NextCategoryName = "Sets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sets_example", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sets_example",
                        NextCategoryName = "Sets_example",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Shapewear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shapewear",
                        NextCategoryName = "Shapewear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shelves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shelves",
                        NextCategoryName = "Shelves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shirts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shirts",
                        NextCategoryName = "Shirts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shoes",
                        NextCategoryName = "Shoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shorts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shorts",
                        NextCategoryName = "Shorts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shovel", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shovel",
                        NextCategoryName = "Shovel",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shovels", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shovels",
                        NextCategoryName = "Shovels",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ShowerCabins", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ShowerCabins",
                        NextCategoryName = "ShowerCabins",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "ShowerHeads", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ShowerHeads",
                        NextCategoryName = "ShowerHeads",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Shrugs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Shrugs",
                        NextCategoryName = "Shrugs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SideTables", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SideTables",
                        NextCategoryName = "SideTables",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SinkPlug", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SinkPlug",
                        NextCategoryName = "SinkPlug",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "SinkPlugs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SinkPlugs",
                        NextCategoryName = "SinkPlugs",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Sinks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sinks",
                        NextCategoryName = "Sinks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Skateboards", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Skateboards",
                        NextCategoryName = "Skateboards",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Skates", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Skates",
                        NextCategoryName = "Skates",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SkiGoggles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SkiGoggles",
                        NextCategoryName = "SkiGoggles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SkiPoles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SkiPoles",
                        NextCategoryName = "SkiPoles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SkippingRope", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SkippingRope",
                        NextCategoryName = "SkippingRope",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Skirts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Skirts",
                        NextCategoryName = "Skirts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Skis", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Skis",
                        NextCategoryName = "Skis",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SleepingBags", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SleepingBags",
                        NextCategoryName = "SleepingBags",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SlipOn", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SlipOn",
                        NextCategoryName = "SlipOn",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Slippers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Slippers",
                        NextCategoryName = "Slippers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SnorkelMask", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SnorkelMask",
                        NextCategoryName = "SnorkelMask",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Snorkels", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Snorkels",
                        NextCategoryName = "Snorkels",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Socks", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Socks",
                        NextCategoryName = "Socks",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SocksAndTights", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SocksAndTights",
                        NextCategoryName = "SocksAndTights",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sofas", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sofas",
                        NextCategoryName = "Sofas",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SportShoes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SportShoes",
                        NextCategoryName = "SportShoes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SportsBras", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SportsBras",
                        NextCategoryName = "SportsBras",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SportsEquipment", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SportsEquipment",
                        NextCategoryName = "SportsEquipment",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SportsGloves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SportsGloves",
                        NextCategoryName = "SportsGloves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sprinkler", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sprinkler",
                        NextCategoryName = "Sprinkler",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Sprinklers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sprinklers",
                        NextCategoryName = "Sprinklers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Staircase", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Staircase",
                        NextCategoryName = "Staircase",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Staircases", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Staircases",
                        NextCategoryName = "Staircases",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StandMixer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StandMixer",
                        NextCategoryName = "StandMixer",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StandMixers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StandMixers",
                        NextCategoryName = "StandMixers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StickBlenders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StickBlenders",
                        NextCategoryName = "StickBlenders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SticksAndClubs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SticksAndClubs",
                        NextCategoryName = "SticksAndClubs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Storage", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Storage",
                        NextCategoryName = "Storage",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StorageBasketsBoxesContainers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StorageBasketsBoxesContainers",
                        NextCategoryName = "StorageBasketsBoxesContainers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StorageOrganization", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StorageOrganization",
                        NextCategoryName = "StorageOrganization",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Stoves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Stoves",
                        NextCategoryName = "Stoves",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "StrengthTraining", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "StrengthTraining",
                        NextCategoryName = "StrengthTraining",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Studs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Studs",
                        NextCategoryName = "Studs",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Suitcases", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Suitcases",
                        NextCategoryName = "Suitcases",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SunLounges", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SunLounges",
                        NextCategoryName = "Sun Loungers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sunglasses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sunglasses",
                        NextCategoryName = "Sunglasses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SurfBoards", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SurfBoards",
                        NextCategoryName = "SurfBoards",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Suspenders", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Suspenders",
                        NextCategoryName = "Suspenders",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Sweatshirts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Sweatshirts",
                        NextCategoryName = "Sweatshirts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimCaps", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimCaps",
                        NextCategoryName = "SwimCaps",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimmingFins", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimmingFins",
                        NextCategoryName = "Armbands",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimmingGoggles", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimmingGoggles",
                        NextCategoryName = "SwimmingGoggles",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimmingPool", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimmingPool",
                        NextCategoryName = "SwimmingPool",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearBikini", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearBikini",
                        NextCategoryName = "Bikini",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearBikiniBottom", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearBikiniBottom",
                        NextCategoryName = "Bikini Bottoms",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearBikiniTop", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearBikiniTop",
                        NextCategoryName = "Bikini Tops",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearOnePiece", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearOnePiece",
                        NextCategoryName = "One Piece",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearRashGuard", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearRashGuard",
                        NextCategoryName = "Rash Guard",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "SwimwearShorts", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "SwimwearShorts",
                        NextCategoryName = "SwimwearShorts",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "TVMonitors", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TVMonitors",
                        NextCategoryName = "TVMonitors",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "TableLamps", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TableLamps",
                        NextCategoryName = "TableLamps",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Tables", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Tables",
                        NextCategoryName = "Tables",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Taps", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Taps",
                        NextCategoryName = "Taps",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "TennisBracelets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TennisBracelets",
                        NextCategoryName = "TennisBracelets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "TennisTables", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TennisTables",
                        NextCategoryName = "Table Tennis",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Tents", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Tents",
                        NextCategoryName = "Tents",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Ties", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Ties",
                        NextCategoryName = "Ties",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "ToasterOvens", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "ToasterOvens",
                        NextCategoryName = "ToasterOvens",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Toasters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Toasters",
                        NextCategoryName = "Toasters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Toilets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Toilets",
                        NextCategoryName = "Toilets",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Toolbox", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Toolbox",
                        NextCategoryName = "Toolbox",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Toolboxes", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Toolboxes",
                        NextCategoryName = "Toolboxes",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "TowelWarmer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TowelWarmer",
                        NextCategoryName = "TowelWarmer",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "TowelWarmers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TowelWarmers",
                        NextCategoryName = "TowelWarmers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Towels", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Towels",
                        NextCategoryName = "Towels",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "TrashCans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "TrashCans",
                        NextCategoryName = "Bins",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Trays", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Trays",
                        NextCategoryName = "Trays",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Trousers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Trousers",
                        NextCategoryName = "Trousers",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Tubs", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Tubs",
                        NextCategoryName = "Bathtubs",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "UmbrellaStands", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "UmbrellaStands",
                        NextCategoryName = "UmbrellaStands",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Umbrellas", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Umbrellas",
                        NextCategoryName = "Umbrellas",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Underwear", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Underwear",
                        NextCategoryName = "Underwear",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "VacuumCleaners", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "VacuumCleaners",
                        NextCategoryName = "VacuumCleaners",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Valve", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Valve",
                        NextCategoryName = "Valve",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Valves", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Valves",
                        NextCategoryName = "Valves",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Vases", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Vases",
                        NextCategoryName = "Vases",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Vents", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Vents",
                        NextCategoryName = "Vents",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Vests", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Vests",
                        NextCategoryName = "Vests",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WaffleIrons", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WaffleIrons",
                        NextCategoryName = "WaffleIrons",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WaistCoats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WaistCoats",
                        NextCategoryName = "WaistCoats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WallHeater", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WallHeater",
                        NextCategoryName = "WallHeater",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WallHeaters", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WallHeaters",
                        NextCategoryName = "WallHeaters",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WallLighting", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WallLighting",
                        NextCategoryName = "WallLighting",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Wallets", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Wallets",
                        NextCategoryName = "Wallets",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WalletsPurses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WalletsPurses",
                        NextCategoryName = "WalletsPurses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Washer", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Washer",
                        NextCategoryName = "Washer",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Washers", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Washers",
                        NextCategoryName = "Washers",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "WashingMachines", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WashingMachines",
                        NextCategoryName = "WashingMachines",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Watches", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Watches",
                        NextCategoryName = "Watches",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WateringCan", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WateringCan",
                        NextCategoryName = "WateringCan",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WateringCans", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WateringCans",
                        NextCategoryName = "WateringCans",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WeddingRings", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WeddingRings",
                        NextCategoryName = "WeddingRings",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WeightBenches", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WeightBenches",
                        NextCategoryName = "WeightBenches",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "WeightTraining", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WeightTraining",
                        NextCategoryName = "WeightTraining",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Wheels", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Wheels",
                        NextCategoryName = "Wheels",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Window", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Window",
                        NextCategoryName = "Window",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Windows", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Windows",
                        NextCategoryName = "Windows",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "WindowsCurtain", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WindowsCurtain",
                        NextCategoryName = "Curtains",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "WineGlasses", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "WineGlasses",
                        NextCategoryName = "WineGlasses",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "Wrench", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Wrench",
                        NextCategoryName = "Wrench",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Wrenches", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Wrenches",
                        NextCategoryName = "Wrenches",
                        ExcludeFromVisualSearch = true
                    }
                },
                {
                    "Wristbands", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "Wristbands",
                        NextCategoryName = "Wristbands",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "YogaMats", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "YogaMats",
                        NextCategoryName = "YogaMats",
                        ExcludeFromVisualSearch = false
                    }
                },
                {
                    "general", new VisualSearchCategoryMapping
                    {
                        SyteCategoryName = "general",
                        NextCategoryName = "general",
                        ExcludeFromVisualSearch = false
                    }
                }
            };
        }

        /// <summary>
        /// Convert Pascal case text into a readable display version, containing spaces in-between words.
        /// </summary>
        /// <param name="text">Text to re-format.</param>
        /// <param name="preserveAcronyms">Whether to maintain acronyms e.g U of MN - True is "U of MN", False is "U Of M N"</param>
        private string AddSpacesToPascalCasedText(string text, bool preserveAcronyms = true)
        {
            // When called from GetCategoryNameForSyteLabel this never triggers, because blank
            // names are filtered out before the call. The guard also stops text[0] below from
            // throwing on an empty string. Blank input gives an empty string, not null.
            if (string.IsNullOrWhiteSpace(text))
            {
                // Text made only of spaces, such as "   ", is not passed through: it comes back as
                // "". In this case preserveAcronyms is never consulted, and the StringBuilder
                // below is never allocated.
                return string.Empty;
            }

            // At most one space is added for each character after the first, so the result is at
            // most 2n - 1 characters long and the builder never needs to grow. For example,
            // "AirConditioner" has 14 characters and becomes 15, with capacity 28.
            var newText = new StringBuilder(text.Length * 2);
            // The first character is copied as it is, so the result never starts with a space even
            // when it begins with a capital, and its case is kept: "general" stays "general".
            // Starting the loop at 1 means text[i - 1] is always a valid index.
            newText.Append(text[0]);
            // Each index after the first is visited exactly once, so the work is linear in the
            // length. A one-character input such as "X" skips the loop entirely and is returned as
            // it is. Inside the loop, text[i + 1] is read only when the condition below has
            // already confirmed that i is not the last index, so the look-ahead cannot run past
            // the end.
            for (int i = 1; i < text.Length; i++)
            {
                // Only a capital can start a new word. Lowercase letters, digits and punctuation
                // are copied without a space before them. char.IsUpper checks the Unicode category
                // and does not depend on the current culture.
                if (char.IsUpper(text[i]))
                {
                    // A space goes before a capital in two cases. The first is when the previous
                    // character is neither a space nor a capital. The second is when
                    // preserveAcronyms is on, the previous character is a capital, and the next
                    // character exists and is not a capital. Tracing "ComputerTVMonitors": 'T'
                    // follows 'r', so it gets a space. 'V' follows 'T' and precedes 'M', so it
                    // gets none. 'M' follows 'V' and precedes 'o', so it gets a space, giving
                    // "Computer TV Monitors". With preserveAcronyms false, only the first case
                    // applies, giving "Computer TVMonitors". "BBQ" gets no spaces, because 'Q' is
                    // last. A space already in the input blocks a second one, so "Sun Loungers" is
                    // unchanged.
                    if ((text[i - 1] != ' ' && !char.IsUpper(text[i - 1])) ||
                        (preserveAcronyms && char.IsUpper(text[i - 1]) && i < text.Length - 1 && !char.IsUpper(text[i + 1])))
                    {
                        // The space is appended before the capital itself is copied, so it lands
                        // between the previous character and the capital. This is the only place
                        // the method adds characters, and it adds at most one per loop pass. For
                        // example, "HeadPhones" becomes "Head Phones" and "MakeUpBag" becomes
                        // "Make Up Bag". An apostrophe or underscore never causes a space, so
                        // "D'orsay Shoes" and "Sets_example" keep their spacing.
                        newText.Append(' ');
                    }
                }
                // Every input character is copied once and in order, after the optional space.
                // Removing the added spaces gives back the original text. Spaces that were already
                // in the input are copied as they are, including any at the end.
                newText.Append(text[i]);
            }
            // A new string is returned and the input is left untouched, so the NextCategoryName in
            // the table keeps its unspaced form. The result is never null. Names whose only
            // capital is the first letter come back unchanged: "Allbags" stays "Allbags", while
            // "AllShoes" becomes "All Shoes".
            return newText.ToString();
        }
    }
}
