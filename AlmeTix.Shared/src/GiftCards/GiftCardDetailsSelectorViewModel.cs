/*
 * Backs a gift card recipient form with name fields, an address (found by a house name and
 * postcode lookup or typed in manually) and a message filtered against a word list. Each text
 * setter recomputes its own validity flag, and each flag setter raises ConfirmButtonEnabled, which
 * the constructor's handler turns into a re-query of the confirm command. LoadDetails restores
 * earlier details and loads the word list. FindPostcode fills either the found-address lines or a
 * key list that SelectedAddressesFoundKey resolves. ConfirmSelection hands the chosen address to
 * the listener, sends analytics and closes the popup.
 */
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.GiftCards
{
    public class GiftCardDetailsSelectorViewModel : BaseViewModel, IHasTitle, INotifyPropertyChanged
    {
        private readonly IAnalyticsService _analytics;
        private readonly IStringProvider _stringProvider;
        private readonly IPostcodeService _postCodeService;

        private string _firstName;
        private bool _firstNameValid;

        private string _lastName;
        private bool _lastNameValid;

        private string _houseName;
        private bool _houseNameValid;

        private string _postcode;
        private bool _postcodeValid;

        private bool _editingAddressManually;
        private bool _postcodeFound;
        private bool _multipleAddressesFound;

        private string _addressLine1;
        private bool _addressLine1Valid;

        private string _addressLine2;
        private string _addressLine3;

        private string _city;
        private bool _cityValid;

        private string _county;
        private bool _countyValid;

        private string _message;

        private string _addressFoundLine1;
        private string _addressFoundLine2;
        private string _addressFoundLine3;
        private string _addressFoundLine4;
        private string _addressFoundLine5;
        private string _addressFoundPostcode;

        /// <summary>
        /// Maps each display string built by CreateAddressFields to its lookup result; FindPostcode
        /// adds to it and EditFoundPostcode replaces it with an empty one.
        /// </summary>
        private Dictionary<string, PostcodeResponse> _addressesFound = new Dictionary<string, PostcodeResponse>();
        /// <summary>
        /// Keys of AddressesFound as a list for a picker, rebuilt after each lookup that returns
        /// several results.
        /// </summary>
        private List<string> _addressesFoundKeys;
        private string _selectedAddressesFoundKey;

        private bool _findPostcodeEnabled;

        /// <summary>
        /// Starts empty so ReplaceProfanity returns text unchanged until CreateProfanityValidation
        /// loads a list.
        /// </summary>
        private IReadOnlyList<string> _profanityWords = System.Array.Empty<string>();

        /// <summary>
        /// Each command is built on the first read of its property and cached in these fields.
        /// </summary>
        private RelayCommand _confirmCommand;
        private RelayCommand _closePopupCommand;
        private RelayCommand _editAddressManuallyCommand;
        private RelayCommand _findPostcodeCommand;
        private RelayCommand _editFoundPostcodeCommand;

        public GiftCardDetailsSelectorViewModel(IAnalyticsService analytics, IStringProvider stringProvider, IPostcodeService postCodeService)
        {
            _analytics = analytics;
            _stringProvider = stringProvider;
            _postCodeService = postCodeService;
            // Validity flags keep their default false until LoadDetails or a field setter changes
            // them; only the lookup guard is switched on here.
            FindPostcodeEnabled = true;
            // ConfirmButtonEnabled is raised whenever a field's validity changes; the confirm
            // command then asks CanConfirm again, so the button bound to it follows.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ConfirmButtonEnabled))
                {
                    _confirmCommand?.NotifyCanExecuteChanged();
                }
            };
        }

        /// <summary>
        /// Marks every flag valid so a blank form shows no errors. LoadDetails calls it after
        /// assigning null names and postcode, which had just set FirstNameValid, LastNameValid and
        /// PostcodeValid to false.
        /// </summary>
        private void InitializeValidation()
        {
            FirstNameValid = true;
            LastNameValid = true;
            HouseNameValid = true;
            PostcodeValid = true;
            AddressLine1Valid = true;
            CityValid = true;
            CountyValid = true;
        }

        public bool IsSideAddToBagClicked { get; set; }
        public IGiftCardDetailsSelectorListener GiftCardDetailsSelectorListener { get; set; }

        public string FirstName
        {
            get => _firstName;
            set
            {
                _firstName = value;
                // Valid when non-empty and every character is a letter, whitespace or a period:
                // "J. Smith" passes, "O'Neil" fails on the apostrophe, and a whitespace-only name
                // passes.
                FirstNameValid = !string.IsNullOrEmpty(FirstName) && FirstName.All(c => char.IsWhiteSpace(c) || char.IsLetter(c) || c == '.');
                OnPropertyChanged(nameof(FirstName));
                OnPropertyChanged(nameof(FirstNameValid));
            }
        }

        /// <summary>
        /// The flag drives error display only; ConfirmButtonEnabled is recomputed from the field
        /// values in CanConfirm, so raising it here just prompts the confirm button to re-check.
        /// </summary>
        public bool FirstNameValid
        {
            get => _firstNameValid;
            set
            {
                _firstNameValid = value;
                OnPropertyChanged(nameof(FirstNameValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                _lastName = value;
                LastNameValid = !string.IsNullOrEmpty(LastName) && LastName.All(c => char.IsWhiteSpace(c) || char.IsLetter(c) || c == '.');
                OnPropertyChanged(nameof(LastName));
                OnPropertyChanged(nameof(LastNameValid));
            }
        }

        public bool LastNameValid
        {
            get => _lastNameValid;
            set
            {
                _lastNameValid = value;
                OnPropertyChanged(nameof(LastNameValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string HouseName
        {
            get => _houseName;
            set
            {
                _houseName = value;
                // A house name is needed only for postcode lookup, so in manual mode any value,
                // even null, counts as valid. The mode is read at assignment time, so
                // EditingAddressManually must be set first for it to apply.
                HouseNameValid = !string.IsNullOrEmpty(HouseName) || EditingAddressManually;
                OnPropertyChanged(nameof(HouseName));
                OnPropertyChanged(nameof(HouseNameValid));
            }
        }

        public bool HouseNameValid
        {
            get => _houseNameValid;
            set
            {
                _houseNameValid = value;
                OnPropertyChanged(nameof(HouseNameValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string Postcode
        {
            get => _postcode;
            set
            {
                _postcode = value;
                PostcodeValid = !string.IsNullOrEmpty(Postcode);
                OnPropertyChanged(nameof(Postcode));
                OnPropertyChanged(nameof(PostcodeValid));
            }
        }

        public bool PostcodeValid
        {
            get => _postcodeValid;
            set
            {
                _postcodeValid = value;
                OnPropertyChanged(nameof(PostcodeValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        /// <summary>
        /// Changing the mode does not revalidate HouseName; EditAdddressManually and LoadDetails
        /// set HouseNameValid themselves.
        /// </summary>
        public bool EditingAddressManually
        {
            get => _editingAddressManually;
            set
            {
                _editingAddressManually = value;
                OnPropertyChanged(nameof(EditingAddressManually));
            }
        }

        /// <summary>
        /// Raises ConfirmButtonEnabled, though CanConfirm reads the found-address lines rather than
        /// this flag.
        /// </summary>
        public bool PostcodeFound
        {
            get => _postcodeFound;
            set
            {
                _postcodeFound = value;
                OnPropertyChanged(nameof(PostcodeFound));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public bool MultipleAddressesFound
        {
            get => _multipleAddressesFound;
            set
            {
                _multipleAddressesFound = value;
                OnPropertyChanged(nameof(MultipleAddressesFound));
            }
        }

        public string AddressLine1
        {
            get => _addressLine1;
            set
            {
                _addressLine1 = value;
                AddressLine1Valid = !string.IsNullOrEmpty(_addressLine1);
                OnPropertyChanged(nameof(AddressLine1));
                OnPropertyChanged(nameof(AddressLine1Valid));
            }
        }

        public bool AddressLine1Valid
        {
            get => _addressLine1Valid;
            set
            {
                _addressLine1Valid = value;
                OnPropertyChanged(nameof(AddressLine1Valid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string AddressLine2
        {
            get => _addressLine2;
            set
            {
                _addressLine2 = value;
                OnPropertyChanged(nameof(AddressLine2));
            }
        }

        public string AddressLine3
        {
            get => _addressLine3;
            set
            {
                _addressLine3 = value;
                OnPropertyChanged(nameof(AddressLine3));
            }
        }

        public string City
        {
            get => _city;
            set
            {
                _city = value;
                CityValid = !string.IsNullOrEmpty(City);
                OnPropertyChanged(nameof(City));
                OnPropertyChanged(nameof(CityValid));
            }
        }

        public bool CityValid
        {
            get => _cityValid;
            set
            {
                _cityValid = value;
                OnPropertyChanged(nameof(CityValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string County
        {
            get => _county;
            set
            {
                _county = value;
                CountyValid = !string.IsNullOrEmpty(County);
                OnPropertyChanged(nameof(County));
                OnPropertyChanged(nameof(CountyValid));
            }
        }

        public bool CountyValid
        {
            get => _countyValid;
            set
            {
                _countyValid = value;
                OnPropertyChanged(nameof(CountyValid));
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                // The stored text is already masked, so the getter returns the filtered version;
                // the words checked are ProfanityWords as it stands at the time of assignment.
                _message = ReplaceProfanity(value, ProfanityWords);
                OnPropertyChanged(nameof(Message));
            }
        }

        public string AddressFoundLine1
        {
            get => _addressFoundLine1;
            set
            {
                _addressFoundLine1 = value;
                OnPropertyChanged(nameof(AddressFoundLine1));
            }
        }

        public string AddressFoundLine2
        {
            get => _addressFoundLine2;
            set
            {
                _addressFoundLine2 = value;
                OnPropertyChanged(nameof(AddressFoundLine2));
            }
        }

        public string AddressFoundLine3
        {
            get => _addressFoundLine3;
            set
            {
                _addressFoundLine3 = value;
                OnPropertyChanged(nameof(AddressFoundLine3));
            }
        }

        public string AddressFoundLine4
        {
            get => _addressFoundLine4;
            set
            {
                _addressFoundLine4 = value;
                OnPropertyChanged(nameof(AddressFoundLine4));
            }
        }

        public string AddressFoundLine5
        {
            get => _addressFoundLine5;
            set
            {
                _addressFoundLine5 = value;
                OnPropertyChanged(nameof(AddressFoundLine5));
            }
        }

        public string AddressFoundPostcode
        {
            get => _addressFoundPostcode;
            set
            {
                _addressFoundPostcode = value;
                OnPropertyChanged(nameof(AddressFoundPostcode));
            }
        }

        public Dictionary<string, PostcodeResponse> AddressesFound
        {
            get => _addressesFound;
            set
            {
                _addressesFound = value;
                OnPropertyChanged(nameof(AddressesFound));
            }
        }

        public List<string> AddressesFoundKeys
        {
            get => _addressesFoundKeys;
            set
            {
                _addressesFoundKeys = value;
                OnPropertyChanged(nameof(AddressesFoundKeys));
            }
        }

        public string SelectedAddressesFoundKey
        {
            get => _selectedAddressesFoundKey;
            set
            {
                _selectedAddressesFoundKey = value;
                // Fills the found-address lines from AddressesFound for this key; a null or empty
                // key leaves them as they are.
                AddressSelected(value);
                OnPropertyChanged(nameof(SelectedAddressesFoundKey));
            }
        }

        public bool FindPostcodeEnabled
        {
            get => _findPostcodeEnabled;
            set
            {
                _findPostcodeEnabled = value;
                OnPropertyChanged(nameof(FindPostcodeEnabled));
            }
        }

        public IReadOnlyList<string> ProfanityWords
        {
            get => _profanityWords;
            set
            {
                _profanityWords = value;
                OnPropertyChanged(nameof(ProfanityWords));
            }
        }

        /// <summary>
        /// Joins a result into one line used both as its display string and its dictionary key. An
        /// empty AddressLine2 or AddressLine3 is dropped with its comma, so lines "A", "", "B" with
        /// town "T", county "C" and postcode "P" give "A, B, T, C, P". Town and County keep their
        /// comma even when empty.
        /// </summary>
        private string CreateAddressFields(PostcodeResponse postCodeResponse)
        {
            return postCodeResponse.AddressLine1 + ", " + AddCommaIfHasValue(postCodeResponse.AddressLine2) + AddCommaIfHasValue(postCodeResponse.AddressLine3) + postCodeResponse.Town + ", " + postCodeResponse.County + ", " + postCodeResponse.Postcode;
        }

        private string AddCommaIfHasValue(string addressLine)
        {
            if (string.IsNullOrEmpty(addressLine))
            {
                return "";
            }

            return addressLine + ", ";
        }

        public string RecipientEmailPlaceholderText => _stringProvider.EvoucherRecipientEmailPlaceholderText;

        /// <summary>
        /// CanConfirm is the can-execute check, re-queried by the constructor's handler whenever
        /// ConfirmButtonEnabled is raised.
        /// </summary>
        public ICommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new RelayCommand(ConfirmSelection, CanConfirm));

        /// <summary>
        /// With no listener set, this command does nothing.
        /// </summary>
        public ICommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new RelayCommand(() =>
        {
            GiftCardDetailsSelectorListener?.ClosePopup();
        }));

        public ICommand EditAddressManuallyCommand => _editAddressManuallyCommand ?? (_editAddressManuallyCommand = new RelayCommand(() =>
        {
            EditAdddressManually();
        }));

        public ICommand FindPostcodeCommand => _findPostcodeCommand ?? (_findPostcodeCommand = new RelayCommand(() =>
        {
            FindPostcode();
        }));

        public ICommand EditFoundPostcodeCommand => _editFoundPostcodeCommand ?? (_editFoundPostcodeCommand = new RelayCommand(() =>
        {
            EditFoundPostcode();
        }));

        /// <summary>
        /// Restores earlier details or resets for a new entry. A null recipientDetails still
        /// assigns null to the names, postcode and message, then clears their errors through
        /// InitializeValidation. The manual check comes before the postcode check, so details
        /// flagged both ways load as manual.
        /// </summary>
        public void LoadDetails(GiftCardRecipientDetails recipientDetails, string messageValidationString)
        {
            FirstName = recipientDetails?.FirstName;
            LastName = recipientDetails?.LastName;
            Postcode = recipientDetails?.Postcode;
            Message = recipientDetails?.Message;
           
            if(recipientDetails == null)
            {
                InitializeValidation();
            }
            else if(recipientDetails.IsValidManualEntry)
            {
                // The mode is set before HouseName so the null house name counts as valid.
                EditingAddressManually = true;
                HouseName = null;
                AddressLine1 = recipientDetails?.AddressLine1;
                AddressLine2 = recipientDetails?.AddressLine2;
                AddressLine3 = recipientDetails?.AddressLine3;
                City = recipientDetails?.City;
                County = recipientDetails?.County;
            }
            else if(recipientDetails.IsValidPostCode)
            {
                PostcodeFound = true;
                EditingAddressManually = false;
                HouseName = recipientDetails?.HouseName;
                AddressFoundLine1 = recipientDetails?.AddressLine1;
                AddressFoundLine2 = recipientDetails?.AddressLine2;
                AddressFoundLine3 = recipientDetails?.AddressLine3;
                AddressFoundLine4 = recipientDetails?.City;
                AddressFoundLine5 = recipientDetails?.County;
                AddressFoundPostcode = recipientDetails?.Postcode;
            }


            // The list is loaded last, so the Message assigned above was filtered against whatever
            // list was already present (empty on the first load); only later edits use this one.
            CreateProfanityValidation(messageValidationString);
        }

        /// <summary>
        /// For each listed word, masks every case-insensitive whole-word match, together with the
        /// whitespace after it, with one asterisk per letter plus one space. With the list ["bad"],
        /// "a BAD  day" becomes "a *** day", and "so bad" becomes "so *** " before the trim.
        /// </summary>
        private string ReplaceProfanity(string text, IReadOnlyList<string> profanityWords)
        {
            foreach (var word in profanityWords)
            {
                // The \b at both ends limits matches to whole words, so "bad" does not match
                // inside "badge"; \s* takes in the spacing that follows.
                var pattern = $@"\b{word}\b\s*";
                if (Regex.Matches(text, pattern, RegexOptions.IgnoreCase).Count > 0)
                {
                    var replacementBuilder = new StringBuilder();

                    // add as many wildcards in as there were for the profane word
                    for (var i = 0; i < word.Length; i++)
                    {
                        replacementBuilder.Append("*");
                    }

                    // add trailing whitespace
                    replacementBuilder.Append(" ");
                    text = Regex.Replace(text, pattern, replacementBuilder.ToString(), RegexOptions.IgnoreCase);
                    // The appended space leaves a trailing blank when the word ends the text;
                    // TrimEnd removes it along with any other trailing whitespace, and runs only
                    // for words that matched.
                    text = text.TrimEnd();
                }
            }

            return text;
        }

        /// <summary>
        /// Builds the word list by XORing each character with 400 and parsing the result as a JSON
        /// array of strings. A null or empty argument leaves the current list in place.
        /// </summary>
        private void CreateProfanityValidation(string messageValidationString)
        {
            if (!string.IsNullOrEmpty(messageValidationString))
            {
                var textBuilder = new StringBuilder(messageValidationString);
                var originalBuilder = new StringBuilder(messageValidationString.Length);
                for (var i = 0; i < messageValidationString.Length; i++)
                {
                    var c = textBuilder[i];
                    c = (char)(c ^ 400);
                    originalBuilder.Append(c);
                }

                ProfanityWords = JsonConvert.DeserializeObject<List<string>>(originalBuilder.ToString());
            }
        }

        /// <summary>
        /// Sends a fixed opened event and reads no form state.
        /// </summary>
        public void SendOpenedEventToAnalytics()
        {
            _analytics.SendEventToFirebase(
                "PDP",
                "pdp_dropdown",
                "pdp_gift_card_details_opened");
        }

        /// <summary>
        /// Toggles between manual entry and lookup, clearing the manual address fields in both
        /// directions.
        /// </summary>
        private void EditAdddressManually()
        {
            EditingAddressManually = !EditingAddressManually;

            AddressLine1 = null;
            AddressLine2 = null;
            AddressLine3 = null;
            City = null;
            County = null;
            // The null assignments above marked AddressLine1, City and County invalid; resetting
            // the flags after them keeps a freshly cleared form free of errors.
            AddressLine1Valid = true;
            CityValid = true;
            CountyValid = true;

            // A house name is not needed for manual entry, so its error is cleared when entering
            // that mode; leaving it keeps whatever flag it had.
            if (EditingAddressManually)
            {
                HouseNameValid = true;
            }
        }

        /// <summary>
        /// Returns to the lookup step by clearing the found address and the selection, and starts a
        /// fresh AddressesFound so the next lookup's keys are not mixed with old ones. Setting the
        /// key to null does not touch the found lines, hence the explicit clears.
        /// </summary>
        private void EditFoundPostcode()
        {
            PostcodeFound = false;
            SelectedAddressesFoundKey = null;
            MultipleAddressesFound = false;
            EditingAddressManually = false;

            AddressesFound = new Dictionary<string, PostcodeResponse>();

            AddressFoundLine1 = null;
            AddressFoundLine2 = null;
            AddressFoundLine3 = null;
            AddressFoundLine4 = null;
            AddressFoundLine5 = null;
            AddressFoundPostcode = null;

            // The found-line setters do not raise ConfirmButtonEnabled, so it is raised once here
            // after they are all cleared.
            OnPropertyChanged(nameof(ConfirmButtonEnabled));
        }

        /// <summary>
        /// The value must be a key of AddressesFound, or the dictionary indexer throws
        /// KeyNotFoundException. A result without a postcode falls back to the postcode the user
        /// typed.
        /// </summary>
        private void AddressSelected(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                PostcodeFound = true;
                var pr = AddressesFound[value];
                AddressFoundLine1 = pr.AddressLine1;
                AddressFoundLine2 = pr.AddressLine2;
                AddressFoundLine3 = pr.AddressLine3;
                AddressFoundLine4 = pr.Town;
                AddressFoundLine5 = pr.County;
                AddressFoundPostcode = !string.IsNullOrEmpty(pr.Postcode) ? pr.Postcode : Postcode;
                OnPropertyChanged(nameof(ConfirmButtonEnabled));
            }
        }

        /// <summary>
        /// Looks up addresses for HouseName and Postcode. FindPostcodeEnabled guards against a
        /// second tap while the await is pending, and the finally block reopens it whatever the
        /// outcome. As an async void method it returns to the command at the first pending await,
        /// and exceptions inside the try stop at the catch below.
        /// </summary>
        private async void FindPostcode()
        {
            if (FindPostcodeEnabled)
            {
                FindPostcodeEnabled = false;
                try
                {

                if (!string.IsNullOrEmpty(Postcode) && !string.IsNullOrEmpty(HouseName))
                {
                    var postCodeResponse = await _postCodeService.GetAddress(HouseName, Postcode);

                    // One result fills the found lines directly, several fill the picker list and
                    // wait for SelectedAddressesFoundKey, and none marks the postcode invalid.
                    if (postCodeResponse != null && postCodeResponse.Count > 0)
                    {
                        EditingAddressManually = false;

                        if (postCodeResponse.Count == 1)
                        {
                            PostcodeFound = true;
                            AddressFoundLine1 = postCodeResponse[0].AddressLine1;
                            AddressFoundLine2 = postCodeResponse[0].AddressLine2;
                            AddressFoundLine3 = postCodeResponse[0].AddressLine3;
                            AddressFoundLine4 = postCodeResponse[0].Town;
                            AddressFoundLine5 = postCodeResponse[0].County;
                            AddressFoundPostcode = !string.IsNullOrEmpty(postCodeResponse[0].Postcode) ? postCodeResponse[0].Postcode : Postcode;
                            OnPropertyChanged(nameof(ConfirmButtonEnabled));
                        }
                        else
                        {
                            MultipleAddressesFound = true;
                            // Results are added to the existing dictionary, so keys from an
                            // earlier lookup remain unless EditFoundPostcode replaced it; results
                            // with the same display string keep the first one.
                            foreach (var pr in postCodeResponse)
                            {
                                var addresslineString = CreateAddressFields(pr);
                                if (!AddressesFound.ContainsKey(addresslineString))
                                {
                                    AddressesFound.Add(addresslineString, pr);
                                }
                            }

                            AddressesFoundKeys = AddressesFound.Keys.ToList();
                            OnPropertyChanged(nameof(AddressesFoundKeys));
                        }
                    }
                    else
                    {
                        // A lookup with no results marks the postcode as the field in error and
                        // records the failure.
                        PostcodeValid = false;
                        _analytics.SendEventToFirebase(
                                        "PDP",
                                        "giftcard",
                        "recipient_error_postcode");
                    }
                }
                else
                {
                    // Reached when either input is empty; each flag is set from its own field, so
                    // only the empty one shows an error.
                    HouseNameValid = !string.IsNullOrEmpty(HouseName);
                    PostcodeValid = !string.IsNullOrEmpty(Postcode);

                }
                }
                catch (System.Exception)
                {
                    // A failed lookup leaves the form as it was so the user can try again.
                }
                finally
                {
                    FindPostcodeEnabled = true;
                }
            }
        }

        /// <summary>
        /// Recomputed on every read; the flag setters raise it so bound views read it again.
        /// </summary>
        public bool ConfirmButtonEnabled => CanConfirm();

        public string Title => string.Empty;

        private bool CanConfirm()
        {
            if (!string.IsNullOrEmpty(FirstName) && !string.IsNullOrEmpty(LastName))
            {
                if (IsValidManualEntry() || IsValidByPostCode())
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsValidManualEntry()
        {
            return !string.IsNullOrEmpty(AddressLine1) && !string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(County) && !string.IsNullOrEmpty(Postcode);
        }

        private bool IsValidByPostCode()
        {
            return !string.IsNullOrEmpty(AddressFoundLine1) && !string.IsNullOrEmpty(AddressFoundLine4) && !string.IsNullOrEmpty(AddressFoundLine5) && !string.IsNullOrEmpty(AddressFoundPostcode);
        }

        private void ConfirmSelection()
        {
            GiftCardDetailsSelectorListener?.ConfirmDetails(new GiftCardRecipientDetails()
            {
                FirstName = FirstName,
                LastName = LastName,
                HouseName = HouseName,
                IsValidPostCode = IsValidByPostCode(),
                IsValidManualEntry = IsValidManualEntry(),
                Postcode = IsValidManualEntry() ? Postcode : AddressFoundPostcode,
                AddressLine1 = IsValidManualEntry() ? AddressLine1 : AddressFoundLine1,
                AddressLine2 = IsValidManualEntry() ? AddressLine2 : AddressFoundLine2,
                AddressLine3 = IsValidManualEntry() ? AddressLine3 : AddressFoundLine3,
                City = IsValidManualEntry() ? City : AddressFoundLine4,
                County = IsValidManualEntry() ? County : AddressFoundLine5,
                Message = Message
            });

            // The names are sent as character counts converted to strings, while the message text
            // itself is sent, or "none" when it is null.
            IDictionary<object, object> analyticsDict = new Dictionary<object, object>();
            analyticsDict.Add("giftcard", "recipient_details_entered");
            analyticsDict.Add("giftcard_message", Message ?? "none");
            analyticsDict.Add("giftcard_first_name_chars", System.Convert.ToString(FirstName?.Length));
            analyticsDict.Add("giftcard_last_name_chars", System.Convert.ToString(LastName?.Length));
            analyticsDict.Add("giftcard_message_chars", System.Convert.ToString(Message?.Length));
            _analytics.SendEventToFirebase(
                "PDP",
                analyticsDict);

            // The popup closes only after the details and analytics have been sent.
            GiftCardDetailsSelectorListener?.ClosePopup();
        }
    }
}
