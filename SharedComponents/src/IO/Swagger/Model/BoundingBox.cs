/*
 * BoundingBox keeps four GPSLocation corners and works both as a plain object and as a
 * Realm-managed object. Each corner property uses its private backing field while the object is
 * unmanaged, and uses Realm's GetObjectValue/SetObjectValue once IsManaged is true. The public
 * constructor rejects a null corner, while the protected parameterless one serves JSON
 * deserialization and RealmHelper.CreateInstance without any null checks. RealmHelper, tied to the
 * class by the Woven attribute, moves the backing values into the realm, adding each non-null
 * corner object before the property is pointed at it. Equality and hashing compare the four
 * corners by value, treating null corners explicitly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Client;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// BoundingBox
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(BoundingBox.RealmHelper))]
    public class BoundingBox : RealmObject, IEquatable<BoundingBox>, IValidatableObject
    {
        /// <summary>
        /// These fields hold the corners only while the object is unmanaged; once IsManaged is true
        /// the getters ignore them and read from the realm instead.
        /// </summary>
        private GPSLocation upperleftcoordinateBacking;
        private GPSLocation upperrightcoordinateBacking;
        private GPSLocation lowerleftcoordinateBacking;
        private GPSLocation lowerrightcoordinateBacking;

        /// <summary>
        /// Newtonsoft uses this constructor and then fills properties through their setters, so a
        /// deserialized box skips the null checks below and may end up with null corners.
        /// </summary>
        [JsonConstructorAttribute]
        [Preserve]
        protected BoundingBox() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundingBox" /> class.
        /// </summary>
        /// <param name="upperLeftCoordinate">upperLeftCoordinate (required).</param>
        /// <param name="upperRightCoordinate">upperRightCoordinate (required).</param>
        /// <param name="lowerLeftCoordinate">lowerLeftCoordinate (required).</param>
        /// <param name="lowerRightCoordinate">lowerRightCoordinate (required).</param>
        public BoundingBox(GPSLocation UpperLeftCoordinate = default(GPSLocation), GPSLocation UpperRightCoordinate = default(GPSLocation), GPSLocation LowerLeftCoordinate = default(GPSLocation), GPSLocation LowerRightCoordinate = default(GPSLocation))
        {
            // to ensure "upperLeftCoordinate" is required (not null)
            if (UpperLeftCoordinate == null)
            {
                // Checks run in declaration order, so the first null corner found is the one
                // reported, and any corners before it have already been assigned on the abandoned
                // instance.
                throw new InvalidDataException("UpperLeftCoordinate is a required property for BoundingBox and cannot be null");
            }
            else
            {
                this.UpperLeftCoordinate = UpperLeftCoordinate;
            }
            // to ensure "upperRightCoordinate" is required (not null)
            if (UpperRightCoordinate == null)
            {
                throw new InvalidDataException("UpperRightCoordinate is a required property for BoundingBox and cannot be null");
            }
            else
            {
                this.UpperRightCoordinate = UpperRightCoordinate;
            }
            // to ensure "lowerLeftCoordinate" is required (not null)
            if (LowerLeftCoordinate == null)
            {
                throw new InvalidDataException("LowerLeftCoordinate is a required property for BoundingBox and cannot be null");
            }
            else
            {
                this.LowerLeftCoordinate = LowerLeftCoordinate;
            }
            // to ensure "lowerRightCoordinate" is required (not null)
            if (LowerRightCoordinate == null)
            {
                throw new InvalidDataException("LowerRightCoordinate is a required property for BoundingBox and cannot be null");
            }
            else
            {
                this.LowerRightCoordinate = LowerRightCoordinate;
            }
        }

        /// <summary>
        /// Gets or Sets UpperLeftCoordinate
        /// </summary>
        [DataMember(Name = "upperLeftCoordinate", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation UpperLeftCoordinate
        {
            get
            {
                // IsManaged picks the storage: realm-managed objects read the stored link, and
                // unmanaged ones return the backing field.
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>("UpperLeftCoordinate");
                }

                return upperleftcoordinateBacking;
            }

            set
            {
                // The unmanaged path stores the value, raises PropertyChanged itself and returns,
                // so SetObjectValue is reached only for objects that belong to a realm.
                if (!IsManaged)
                {
                    upperleftcoordinateBacking = value;
                    RaisePropertyChanged("UpperLeftCoordinate");
                    return;
                }

                // Managed objects write the link through Realm, which must happen inside a write
                // transaction.
                SetObjectValue<GPSLocation>("UpperLeftCoordinate", value);
            }
        }

        /// <summary>
        /// Gets or Sets UpperRightCoordinate
        /// </summary>
        [DataMember(Name = "upperRightCoordinate", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation UpperRightCoordinate
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>("UpperRightCoordinate");
                }

                return upperrightcoordinateBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    upperrightcoordinateBacking = value;
                    RaisePropertyChanged("UpperRightCoordinate");
                    return;
                }

                SetObjectValue<GPSLocation>("UpperRightCoordinate", value);
            }
        }

        /// <summary>
        /// Gets or Sets LowerLeftCoordinate
        /// </summary>
        [DataMember(Name = "lowerLeftCoordinate", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation LowerLeftCoordinate
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>("LowerLeftCoordinate");
                }

                return lowerleftcoordinateBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    lowerleftcoordinateBacking = value;
                    RaisePropertyChanged("LowerLeftCoordinate");
                    return;
                }

                SetObjectValue<GPSLocation>("LowerLeftCoordinate", value);
            }
        }

        /// <summary>
        /// Gets or Sets LowerRightCoordinate
        /// </summary>
        [DataMember(Name = "lowerRightCoordinate", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public GPSLocation LowerRightCoordinate
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<GPSLocation>("LowerRightCoordinate");
                }

                return lowerrightcoordinateBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    lowerrightcoordinateBacking = value;
                    RaisePropertyChanged("LowerRightCoordinate");
                    return;
                }

                SetObjectValue<GPSLocation>("LowerRightCoordinate", value);
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BoundingBox {\n");
            // StringBuilder.Append(object) uses GPSLocation.ToString; a null corner appends
            // nothing, leaving the label followed directly by the newline.
            sb.Append("  UpperLeftCoordinate: ").Append(UpperLeftCoordinate).Append("\n");
            sb.Append("  UpperRightCoordinate: ").Append(UpperRightCoordinate).Append("\n");
            sb.Append("  LowerLeftCoordinate: ").Append(LowerLeftCoordinate).Append("\n");
            sb.Append("  LowerRightCoordinate: ").Append(LowerRightCoordinate).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Key names come from the DataMember attributes, such as "upperLeftCoordinate".
            // EmitDefaultValue = false leaves null corners out of the JSON rather than writing
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a BoundingBox, and the typed
            // overload then returns false.
            return this.Equals(obj as BoundingBox);
        }

        /// <summary>
        /// Returns true if BoundingBox instances are equal
        /// </summary>
        /// <param name="other">Instance of BoundingBox to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BoundingBox other)
        {
            if (other == null)
                return false;

            // A corner matches when both references are the same, including both null, or when
            // GPSLocation.Equals says so. A null corner against a non-null one never matches,
            // because the null side is not asked to compare.
            return
                (
                    this.UpperLeftCoordinate == other.UpperLeftCoordinate ||
                    this.UpperLeftCoordinate != null &&
                    this.UpperLeftCoordinate.Equals(other.UpperLeftCoordinate)
                ) &&
                (
                    this.UpperRightCoordinate == other.UpperRightCoordinate ||
                    this.UpperRightCoordinate != null &&
                    this.UpperRightCoordinate.Equals(other.UpperRightCoordinate)
                ) &&
                (
                    this.LowerLeftCoordinate == other.LowerLeftCoordinate ||
                    this.LowerLeftCoordinate != null &&
                    this.LowerLeftCoordinate.Equals(other.LowerLeftCoordinate)
                ) &&
                (
                    this.LowerRightCoordinate == other.LowerRightCoordinate ||
                    this.LowerRightCoordinate != null &&
                    this.LowerRightCoordinate.Equals(other.LowerRightCoordinate)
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
                // Each non-null corner folds in as hash * 59 + cornerHash, wrapping on overflow.
                // For example, with only UpperLeftCoordinate set and its hash equal to 1, the
                // result is 41 * 59 + 1 = 2420. A null corner skips its multiply step entirely.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.UpperLeftCoordinate != null)
                    hash = hash * 59 + this.UpperLeftCoordinate.GetHashCode();
                if (this.UpperRightCoordinate != null)
                    hash = hash * 59 + this.UpperRightCoordinate.GetHashCode();
                if (this.LowerLeftCoordinate != null)
                    hash = hash * 59 + this.LowerLeftCoordinate.GetHashCode();
                if (this.LowerRightCoordinate != null)
                    hash = hash * 59 + this.LowerRightCoordinate.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // No results are ever produced; the only required-value checks are the null checks in
            // the public constructor.
            yield break;
        }


        /// <summary>
        /// Internal class responsible creating BoundingBox instances and copying values to a realm without generic type information.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// The nested class can call the protected constructor, so Realm gets an instance with
            /// all corners unset and no InvalidDataException.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new BoundingBox();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The cast assumes Realm passes a BoundingBox, which holds because this helper is
                // registered for that type alone.
                var obj = (BoundingBox) instance;
                // The corner is added to the realm before the property is set, so the link written
                // next refers to a managed GPSLocation; update is passed through so an existing
                // match can be updated.
                if (obj.upperleftcoordinateBacking != null)
                    obj.Realm.Add(obj.upperleftcoordinateBacking, update);
                // The value is read from the backing field, because the getter now reads from the
                // realm, and it is written through the property into the realm; a null corner is
                // stored as a null link.
                obj.UpperLeftCoordinate = obj.upperleftcoordinateBacking;
                if (obj.upperrightcoordinateBacking != null)
                    obj.Realm.Add(obj.upperrightcoordinateBacking, update);
                obj.UpperRightCoordinate = obj.upperrightcoordinateBacking;
                if (obj.lowerleftcoordinateBacking != null)
                    obj.Realm.Add(obj.lowerleftcoordinateBacking, update);
                obj.LowerLeftCoordinate = obj.lowerleftcoordinateBacking;
                if (obj.lowerrightcoordinateBacking != null)
                    obj.Realm.Add(obj.lowerrightcoordinateBacking, update);
                obj.LowerRightCoordinate = obj.lowerrightcoordinateBacking;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // No property of BoundingBox is marked PrimaryKey, so the helper always reports
                // that there is no key value.
                value = null;
                return false;
            }
        }
    }
}
