using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using RENLAVO.PlatformComponents;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A transaction that changed the balance of an account.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientAccountEntry : RealmObject, IEquatable<ClientAccountEntry>, IValidatableObject
    {
        /// <summary>
        /// Defines AccountEntryType
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum AccountEntryTypeEnum
        {
            /// <summary>
            /// Enum PLUS for value: PLUS
            /// </summary>
            [EnumMember(Value = "PLUS")]
            PLUS = 0,

            /// <summary>
            /// Enum MINUS for value: MINUS
            /// </summary>
            [EnumMember(Value = "MINUS")]
            MINUS = 1,

            /// <summary>
            /// Enum RESERVATIONPLUS for value: RESERVATION_PLUS
            /// </summary>
            [EnumMember(Value = "RESERVATION_PLUS")]
            RESERVATIONPLUS = 2,

            /// <summary>
            /// Enum RESERVATIONMINUS for value: RESERVATION_MINUS
            /// </summary>
            [EnumMember(Value = "RESERVATION_MINUS")]
            RESERVATIONMINUS = 3
        }

        /// <summary>
        /// Holds the type text while the entry is unmanaged; RealmHelper.CopyToRealm persists only
        /// this field, not AccountEntryType.
        /// </summary>
        private string _AccountEntryTypeEnumString;
        private int? _Amount;
        private string _Id;
        private ClientPersonReference _Partner;
        private string _PostingText;
        private bool? _SystemGenerated;
        private long? _Timestamp;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAccountEntry" /> class.
        /// ClientAccountEntry.
        /// </summary>
        /// <param name="AccountEntryType">Type of the account entry. 进账 or 出账.</param>
        /// <param name="Amount">Amount of the account entry..</param>
        /// <param name="Id">A server-side UUID for the entity..</param>
        /// <param name="Partner">partner.</param>
        /// <param name="PostingText">Plus/minus description by the provider..</param>
        /// <param name="SystemGenerated">When true, an amount plus was created by the system (e.g. the welcome bonus). No amount minus greater then 0 will be systemGenerated..</param>
        /// <param name="Timestamp">Timestamp in milliseconds..</param>
        public ClientAccountEntry(AccountEntryTypeEnum? AccountEntryType = default(AccountEntryTypeEnum?), int? Amount = default(int?), string Id = default(string), ClientPersonReference Partner = default(ClientPersonReference), string PostingText = default(string), bool? SystemGenerated = default(bool?), long? Timestamp = default(long?))
        {
            this.AccountEntryType = AccountEntryType;
            this.Amount = Amount;
            this.Id = Id;
            this.Partner = Partner;
            this.PostingText = PostingText;
            this.SystemGenerated = SystemGenerated;
            this.Timestamp = Timestamp;
        }


        /// <summary>
        /// Used by RealmHelper.CreateInstance when Realm builds an instance for a stored object.
        /// </summary>
        [Preserve]
        public ClientAccountEntry() { }


        /// <summary>
        /// These fields keep the last computed value. A getter whose branches all miss returns what
        /// was there before, which starts as "".
        /// </summary>
        private string iconImageSource = "";
        private string label = "";
        private string detail = "";
        private string receivedDate = "";

        /// <summary>
        /// Must run before the entry is added to Realm. CopyToRealm copies the type only from
        /// _AccountEntryTypeEnumString, and every UI property reads the type back from that string,
        /// not from AccountEntryType.
        /// </summary>
        public void populateRealmCompatibleListsAndEnums()
        {
            AccountEntryTypeEnumString = accountEntryTypeEnumToString(AccountEntryType);
        }

        //necessary due to realm limitation of enums in generated classes
        [Preserve]
        private string AccountEntryTypeEnumString { get => IsManaged ? GetStringValue("AccountEntryTypeEnumString") : _AccountEntryTypeEnumString; set { if (!IsManaged) { _AccountEntryTypeEnumString = value; RaisePropertyChanged("AccountEntryTypeEnumString"); } else { SetStringValue("AccountEntryTypeEnumString", value); } } }
        
        /// <summary>
        /// The returned strings equal the EnumMember values, so the stored text matches the JSON
        /// wire text. A null type gives null.
        /// </summary>
        public string accountEntryTypeEnumToString(AccountEntryTypeEnum? enumData)
        {
            if(enumData != null){
                switch (enumData)
                {
                    case AccountEntryTypeEnum.PLUS:
                        return "PLUS";
                    case AccountEntryTypeEnum.MINUS:
                        return "MINUS";
                    case AccountEntryTypeEnum.RESERVATIONPLUS:
                        return "RESERVATION_PLUS";
                    case AccountEntryTypeEnum.RESERVATIONMINUS:
                        return "RESERVATION_MINUS";
                }
            }
            return null;
        }

        /// <summary>
        /// Inverse of accountEntryTypeEnumToString. A null or unrecognised string gives null, which
        /// every UI getter below treats as matching no type.
        /// </summary>
        public AccountEntryTypeEnum? accountEntryTypeEnumFromString( string accountEntryTypeStringVal)
        {
            switch(accountEntryTypeStringVal){
                case "PLUS":
                    return AccountEntryTypeEnum.PLUS;
                case "MINUS":
                    return AccountEntryTypeEnum.MINUS;
                case "RESERVATION_PLUS":
                    return AccountEntryTypeEnum.RESERVATIONPLUS;
                case "RESERVATION_MINUS":
                    return AccountEntryTypeEnum.RESERVATIONMINUS;
            }
            return null;
        }
        
        /// <summary>
        /// Not stored by Realm; only the constructor or JSON deserialisation sets it. To read the
        /// persisted type, use _AccountEntryType.
        /// </summary>
        [Ignored]
        [DataMember(Name = "accountEntryType", EmitDefaultValue = false)]
        public AccountEntryTypeEnum? AccountEntryType { get; set; }
        
        /// <summary>
        /// AccountEntryType, Type of the account entry. 进账 or 出账
        /// </summary>
        //necessary due to realm limitation of enums in generated classes
        [Ignored]
        [JsonIgnore]
        public AccountEntryTypeEnum? _AccountEntryType
        {
            get
            {
                // An unmanaged entry returns null here until populateRealmCompatibleListsAndEnums
                // or this setter has filled the string.
                return accountEntryTypeEnumFromString(AccountEntryTypeEnumString);
            }

            set
            {
                AccountEntryTypeEnum? _newAccountEntryTypeEnum = value;
                // Each assignment opens its own write transaction on this shared Realm, even for
                // an unmanaged entry. It cannot be assigned while a Write on that Realm is already
                // running.
                var Realm = RENLAVO.PlatformComponents.Service.BaseDBInstance.RealmInstance;
                Realm.Write(() =>
                {
                    AccountEntryTypeEnumString = accountEntryTypeEnumToString(_newAccountEntryTypeEnum);
                });
            }
        }
        
        /// <summary>
        /// Amount of the account entry
        /// </summary>
        /// <value>Amount of the account entry</value>
        [DataMember(Name = "amount", EmitDefaultValue = false)]
        [Preserve]
        public int? Amount { get => IsManaged ? (int?)GetNullableRealmIntegerValue<int>("Amount") : _Amount; set { if (!IsManaged) { _Amount = value; RaisePropertyChanged("Amount"); } else { SetNullableRealmIntegerValue<int>("Amount", value); } } }

        /// <summary>
        /// A server-side UUID for the entity
        /// </summary>
        /// <value>A server-side UUID for the entity</value>
        [PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        public string Id { get => IsManaged ? GetStringValue("Id") : _Id; set { if (!IsManaged) { _Id = value; RaisePropertyChanged("Id"); } else { SetStringValueUnique("Id", value); } } }

        /// <summary>
        /// Gets or Sets Partner
        /// </summary>
        [Preserve]
        [DataMember(Name = "partner", EmitDefaultValue = false)]
        public ClientPersonReference Partner { get => IsManaged ? GetObjectValue<ClientPersonReference>("Partner") : _Partner; set { if (!IsManaged) { _Partner = value; RaisePropertyChanged("Partner"); } else { SetObjectValue<ClientPersonReference>("Partner", value); } } }

        /// <summary>
        /// Plus/minus description by the provider
        /// </summary>
        /// <value>Plus/minus description by the provider</value>
        [Preserve]
        [DataMember(Name = "postingText", EmitDefaultValue = false)]
        public string PostingText { get => IsManaged ? GetStringValue("PostingText") : _PostingText; set { if (!IsManaged) { _PostingText = value; RaisePropertyChanged("PostingText"); } else { SetStringValue("PostingText", value); } } }

        /// <summary>
        /// When true, an amount plus was created by the system (e.g. the welcome bonus). No amount minus greater then 0 will be systemGenerated.
        /// </summary>
        /// <value>When true, an amount plus was created by the system (e.g. the welcome bonus). No amount minus greater then 0 will be systemGenerated.</value>
        [DataMember(Name = "systemGenerated", EmitDefaultValue = false)]
        [Preserve]
        public bool? SystemGenerated { get => IsManaged ? GetNullableBooleanValue("SystemGenerated") : _SystemGenerated; set { if (!IsManaged) { _SystemGenerated = value; RaisePropertyChanged("SystemGenerated"); } else { SetNullableBooleanValue("SystemGenerated", value); } } }

        /// <summary>
        /// Timestamp in milliseconds
        /// </summary>
        /// <value>Timestamp in milliseconds</value>
        [DataMember(Name = "timestamp", EmitDefaultValue = false)]
        [Preserve]
        public long? Timestamp { get => IsManaged ? (long?)GetNullableRealmIntegerValue<long>("Timestamp") : _Timestamp; set { if (!IsManaged) { _Timestamp = value; RaisePropertyChanged("Timestamp"); } else { SetNullableRealmIntegerValue<long>("Timestamp", value); } } }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAccountEntry {\n");
            sb.Append("  AccountEntryType: ").Append(AccountEntryType).Append("\n");
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Partner: ").Append(Partner).Append("\n");
            sb.Append("  PostingText: ").Append(PostingText).Append("\n");
            sb.Append("  SystemGenerated: ").Append(SystemGenerated).Append("\n");
            sb.Append("  Timestamp: ").Append(Timestamp).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ClientAccountEntry);
        }

        /// <summary>
        /// Returns true if ClientAccountEntry instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAccountEntry to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAccountEntry other)
        {
            if (other == null)
                return false;

            // Compares the deserialised AccountEntryType, not the stored type string. Partner is
            // compared through ClientPersonReference.Equals.
            return
                (
                    AccountEntryType == other.AccountEntryType ||
                    AccountEntryType != null &&
                    AccountEntryType.Equals(other.AccountEntryType)
                ) &&
                (
                    Amount == other.Amount ||
                    Amount != null &&
                    Amount.Equals(other.Amount)
                ) &&
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
                ) &&
                (
                    Partner == other.Partner ||
                    Partner != null &&
                    Partner.Equals(other.Partner)
                ) &&
                (
                    PostingText == other.PostingText ||
                    PostingText != null &&
                    PostingText.Equals(other.PostingText)
                ) &&
                (
                    SystemGenerated == other.SystemGenerated ||
                    SystemGenerated != null &&
                    SystemGenerated.Equals(other.SystemGenerated)
                ) &&
                (
                    Timestamp == other.Timestamp ||
                    Timestamp != null &&
                    Timestamp.Equals(other.Timestamp)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Null fields are skipped, so an entry with only Amount = 5 hashes to 41 * 59 + 5
                // = 2424, and an all-null entry hashes to 41.
                int hashCode = 41;
                if (AccountEntryType != null)
                    hashCode = hashCode * 59 + AccountEntryType.GetHashCode();
                if (Amount != null)
                    hashCode = hashCode * 59 + Amount.GetHashCode();
                if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                if (Partner != null)
                    hashCode = hashCode * 59 + Partner.GetHashCode();
                if (PostingText != null)
                    hashCode = hashCode * 59 + PostingText.GetHashCode();
                if (SystemGenerated != null)
                    hashCode = hashCode * 59 + SystemGenerated.GetHashCode();
                if (Timestamp != null)
                    hashCode = hashCode * 59 + Timestamp.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext)
        {
            yield break;
        }

        //Binded UI properties
        public string IconImageSource
        {
            get
            {
                // SystemGenerated must be exactly false. A null flag, a missing partner or missing
                // picture URLs all fall back to the system icon.
                if ((Partner != null) && (Partner.ProfilePicture != null) && (Partner.ProfilePicture.Urls != null) && (SystemGenerated == false))
                {
                    iconImageSource = Partner.ProfilePicture.Urls.Thumbnail;
                }
                else
                {
                    iconImageSource = "systemIcon.png";
                }
                return iconImageSource;
            }
            set
            {
                value = iconImageSource;
            }
        }

        public string Label
        {
            get
            {
                // System-generated entries show the fixed sender name whatever Partner holds.
                if(SystemGenerated != null && SystemGenerated == true)
                {
                    return "Digitale Dörfer System";
                }
                // Without a Partner the previous label is returned, initially "". A null first or
                // last name concatenates as empty, leaving a lone space.
                if (Partner != null)
                {
                    label = Partner.FirstName + " " + Partner.LastName;
                }
                return label;
            }
            set
            {
                value = label;
            }
        }

        public string Detail
        {
            get
            {
                detail = PostingText;
                return detail;
            }
            set
            {
                value = detail;
            }
        }

        /// <summary>
        /// Determines the actual transaction value into a string rendering
        /// </summary>
        private string digitaler;
        public string Digitaler
        {
            get
            {
                
                // The type comes from the stored string, so a null or unknown type returns the
                // previous text, initially null. Minus types show Amount as stored, while plus
                // types get a "+": PLUS with 5 gives "+5 DT" and MINUS with 5 gives "5 DT". A null
                // Amount gives " DT" or "+ DT".
                if(_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.MINUS || _AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONMINUS){

                    digitaler = Amount.ToString() + " DT";
                }
                else if(_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.PLUS || _AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONPLUS){
                    digitaler = "+" + Amount.ToString() + " DT";
                }
                return digitaler;
            }
            set
            {
                value = digitaler;
            }
        }

        /// <summary>
        /// The label to be shown for each entry when viewed from page AccountEntryView for a Account Entry
        /// the date is shown in the upper right corner of the view
        /// </summary>
        /// <value>Date in specific format</value>
        public string ReceivedDate
        {
            get
            {
                // Computed for every entry, although reservations show no date.
                DateTime dateTimeData = getDateTimeData(Timestamp);

                // Pending entries show "Vorgemerkt" instead of a date.
                if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONPLUS || _AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONMINUS){
                    receivedDate = "Vorgemerkt";
                }
                else{

                    receivedDate = DateTimeUtils.toDDDateLocalFormattedDayAndMonthFullString(dateTimeData);
                }
                
                return receivedDate;
            }
            set
            {
                value = receivedDate;
            }
        }

        private Xamarin.Forms.Color receivedDateColor;

        /// <summary>
        /// Determines the color of the date, either white or the color corresponding to the digitaler value
        /// </summary>
        public Xamarin.Forms.Color ReceivedDateColor
        {
            get
            {
                // For reservations the date takes the amount colour, which is ddYellowPending for
                // both pending types.
                if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONPLUS || _AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONMINUS){
                    receivedDateColor = DigitalerColor;
                }
                else{

                    // Every colour key must exist in Application.Current.Resources, so these
                    // getters need a running Xamarin.Forms application.
                    receivedDateColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddAccountEntryDateColor"];
                }
                
                return receivedDateColor;
            }
            set
            {
                value = receivedDateColor;
            }
        }

        private Xamarin.Forms.Color digitalerColor;

        /// <summary>
        /// Determines the color of the digitaler value based on what type of transaction it represents
        /// either white, yellow, red or green
        /// </summary>
        public Xamarin.Forms.Color DigitalerColor
        {
            get
            {
                // A null or unknown type returns the previous colour, initially default(Color).
                if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.MINUS)
                {
                    digitalerColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddRedMinus"];
                }
                else if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.PLUS)
                {
                    digitalerColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddGreenPlus"];
                }
                else if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONPLUS)
                {
                    digitalerColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddYellowPending"];
                }
                else if (_AccountEntryType == ClientAccountEntry.AccountEntryTypeEnum.RESERVATIONMINUS)
                {
                    digitalerColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddYellowPending"];
                }

                return digitalerColor;
            }
            set
            {
                value = digitalerColor;
            }
        }

        /// <summary>
        /// Computes a converted time based on the timestamp with a predefined start date and a corresponding adding
        /// </summary>
        /// <param name="dtMilliseconds">time in millisecond type</param>
        /// <returns>DateTime</returns>
        public DateTime getDateTimeData(long? dtMilliseconds)
        {

            // A null timestamp converts to 0 and gives 1970-01-01 00:00. 86,400,000 ms gives
            // 1970-01-02 00:00. The result has DateTimeKind.Unspecified, and no time-zone
            // conversion happens here.
            TimeSpan t = TimeSpan.FromMilliseconds(Convert.ToDouble(dtMilliseconds));
            return new DateTime(1970, 1, 1) + t;
        }

        /// <summary>
        /// Used by Realm to create instances, copy the unmanaged backing fields into the database
        /// and read the primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientAccountEntry();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var obj = (ClientAccountEntry)instance;

                // With skipDefaults a null string is not written, so the stored value stays as it
                // is.
                if (!skipDefaults || obj._AccountEntryTypeEnumString != null)
                {
                    obj.AccountEntryTypeEnumString = obj._AccountEntryTypeEnumString;
                }

                // Amount, SystemGenerated and Timestamp are always written, so a null here
                // overwrites a stored value.
                obj.Amount = obj._Amount;

                // The partner is added to the same Realm with the same update flag before the link
                // is set.
                if (obj._Partner != null)
                {
                    obj.Realm.Add(obj._Partner, update);
                }
                obj.Partner = obj._Partner;

                if (!skipDefaults || obj._PostingText != null)
                {
                    obj.PostingText = obj._PostingText;
                }

                obj.SystemGenerated = obj._SystemGenerated;

                obj.Timestamp = obj._Timestamp;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientAccountEntry)instance;
                // Always reports success, even when Id is null.
                value = obj.Id;
                return true;
            }
        }
    }
}
