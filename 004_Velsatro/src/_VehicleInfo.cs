/*
 * Holds the details of a tenant's vehicle and of any trailer, boat and motor kept with it, as one
 * flat serializable record. The vehicle, trailer and boat groups each have their own ownership
 * flag, identifiers, estimated value and insurance fields.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
    [DataContract]
    public class _VehicleInfo
    {
        /// <summary>
        /// Lengths, years and horsepower are kept as free text, so no numeric range is enforced
        /// here.
        /// </summary>
        [DataMember] public string VehicleLength = String.Empty;
        [DataMember] public Guid VehicleId = Guid.Empty;
        [DataMember] public EnumVehicleTypes VehicleType = EnumVehicleTypes.RV;
        /// <summary>
        /// Ownership flags have no initializer and start false; estimated values likewise start at
        /// 0.
        /// </summary>
        [DataMember] public bool IsOwnedByTenant; // If not, set name and address
        [DataMember] public string TypeDescription = String.Empty;
        /// <summary>
        /// BodyStyle and MotorType have no initializer, so they start at the zero value of their
        /// enum type.
        /// </summary>
        [DataMember] public EnumBodyStyles BodyStyle;
        [DataMember] public decimal EstimatedValue;
        [DataMember] public string IdentificationNumber = String.Empty;
        /// <summary>
        /// Expiration dates start at DateTime.MaxValue instead of the DateTime default, so an unset
        /// date compares later than any real date.
        /// </summary>
        [DataMember] public DateTime RegistrationExpiration = DateTime.MaxValue;
        [DataMember] public string LicensePlate = String.Empty;
        [DataMember] public string LicenseState = String.Empty;
        [DataMember] public string TitleNumber = String.Empty;
        [DataMember] public string InsuranceProvider = String.Empty;
        [DataMember] public string InsurancePolicyNumber = String.Empty;
        [DataMember] public DateTime InsuranceExpiration = DateTime.MaxValue;
        [DataMember] public string OwnerNameAndAddress = String.Empty;
        [DataMember] public string Year = String.Empty;
        [DataMember] public string Make = String.Empty;
        [DataMember] public string Model = String.Empty;
        [DataMember] public string Color = String.Empty;

        /// <summary>
        /// Trailer fields repeat the vehicle's ownership, licence, value and insurance fields under
        /// a Trailer prefix.
        /// </summary>
        [DataMember] public bool IsTrailerOwnedByTenant;
        [DataMember] public string TrailerOwnerNameAndAddress = String.Empty;
        [DataMember] public string TrailerSerialNumber = String.Empty;
        [DataMember] public DateTime TrailerLicenseExpiration = DateTime.MaxValue;
        [DataMember] public string TrailerLicensePlate = String.Empty;
        [DataMember] public string TrailerLicenseState = String.Empty;
        [DataMember] public decimal TrailerEstimatedValue;
        [DataMember] public string TrailerInsuranceProvider = String.Empty;
        [DataMember] public string TrailerInsurancePolicyNumber = String.Empty;
        [DataMember] public DateTime TrailerInsuranceExpiration = DateTime.MaxValue;

        /// <summary>
        /// Boat fields add identification, serial and documentation numbers, home port, length and
        /// name to the same ownership, value and insurance set.
        /// </summary>
        [DataMember] public bool IsBoatOwnedByTenant;
        [DataMember] public string BoatIdentificationNumber = String.Empty;
        [DataMember] public string BoatSerialNumber = String.Empty;
        [DataMember] public string BoatOwnerNameAndAddress = String.Empty;
        [DataMember] public string BoatYear = String.Empty;
        [DataMember] public string BoatMakeModel = String.Empty;
        [DataMember] public string BoatDocumentationNumber = String.Empty;
        [DataMember] public string BoatHomePort = String.Empty;
        [DataMember] public string BoatLength = String.Empty;
        [DataMember] public string BoatName = String.Empty;
        [DataMember] public decimal BoatEstimatedValue;
        [DataMember] public string BoatInsuranceProvider = String.Empty;
        [DataMember] public string BoatInsurancePolicyNumber = String.Empty;
        [DataMember] public DateTime BoatInsuranceExpiration = DateTime.MaxValue;

        /// <summary>
        /// Motor fields describe a single motor, with no ownership flag or insurance fields of
        /// their own.
        /// </summary>
        [DataMember] public EnumMotorTypes MotorType;
        [DataMember] public string MotorHorsePower = String.Empty;
        [DataMember] public string MotorIdentificationNumber = String.Empty;
        [DataMember] public string MotorMake = String.Empty;
        [DataMember] public decimal MotorEstimatedValue;
    }
}
