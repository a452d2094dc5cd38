/*
 * Wraps one instance of the WMI class Msvm_ImageManagementService in the ROOT\virtualization\v2
 * namespace. The wrapped object is either a bound ManagementObject, reached by path, key values or
 * an existing object, or an embedded ManagementBaseObject passed in by the caller. Each
 * constructor checks the class name or the derivation chain before storing the object. Property
 * getters then read named values from LateBoundObject. Each WMI method wrapper fills a parameter
 * object, calls InvokeMethod, and returns the "ReturnValue" output as a uint, with "Job" wrapped
 * in a ManagementPath. For an embedded object these wrappers return 0 without contacting WMI. The
 * static GetInstances overloads query the namespace and return a collection that wraps each result
 * as it is read. Two private helpers convert between 25-character DMTF datetime strings and
 * DateTime, using the local UTC offset.
 */
namespace TorviTor.wmi
{
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    using System.Globalization;
    
    
    public class ImageManagementService : System.IDisposable
    {
        
        /// <summary>
        /// Bound object used for Scope, Path, Put, Delete and every InvokeMethod call. The embedded
        /// constructor never assigns it, so it stays null for embedded instances.
        /// </summary>
        private ManagementObject _privateLateBoundObject;
        
        /// <summary>
        /// Namespace given to the new scope that CreateInstance builds when StaticScope is unset.
        /// </summary>
        private static string _createdWmiNamespace = "ROOT\\virtualization\\v2";
        
        /// <summary>
        /// Used as the fallback for ManagementClassName and as the class path in CreateInstance.
        /// </summary>
        private static string _createdClassName = "Msvm_ImageManagementService";
        
        /// <summary>
        /// Assigned only by the ManagementBaseObject constructor; LateBoundObject then points at
        /// the same object.
        /// </summary>
        private ManagementBaseObject _embeddedObj;
        
        /// <summary>
        /// Becomes true only after the ManagementBaseObject constructor accepts its argument.
        /// Scope, Path, CommitObject and the method wrappers check it to avoid calls on the null
        /// bound object.
        /// </summary>
        private bool _isEmbedded;
        
        /// <summary>
        /// Lets Dispose release the bound object at most once.
        /// </summary>
        private bool _disposedValue = false;
        
        // Property returning the WMI namespace in which the class resides.
        public string OriginatingNamespace
        {
            get
            {
                // Returns the fixed literal, not the namespace of the object actually wrapped.
                return "ROOT\\virtualization\\v2";
            }
        }

        /// <summary>
        /// CheckIfProperClass compares against this name. During construction LateBoundObject is
        /// still null when that check runs, so the fallback _createdClassName is what gets
        /// compared. After binding, the object's own __CLASS value is used.
        /// </summary>
        public string ManagementClassName
        {
            get
            {
                string strRet = _createdClassName;
                if ((null != this.LateBoundObject))
                {
                    if ((null != this.LateBoundObject.ClassPath))
                    {
                        // Reading __CLASS here gives the concrete class of the wrapped object,
                        // which can differ from the fallback when a subclass was accepted through
                        // __DERIVATION.
                        strRet = ((string)this.LateBoundObject["__CLASS"]);
                        // A null or empty __CLASS, as on an object whose class is not yet known,
                        // falls back to the fixed name rather than returning an empty string.
                        if (((null == strRet) 
                                    || (string.Empty == strRet)))
                        {
                            strRet = _createdClassName;
                        }
                    }
                }
                return strRet;
            }
        }
        
        // Property holding the embedded property structure describing the system
        public ManagementSystemProperties SystemProperties { get; private set; }
        
        // Property for late-bound access
        public ManagementBaseObject LateBoundObject { get; private set; }
        
        // ManagementScope of the object
        public ManagementScope Scope
        {
            get
            {
                // An embedded object has no connection of its own, so it reports no scope.
                if ((this._isEmbedded == false))
                {
                    return this._privateLateBoundObject.Scope;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // For an embedded object the assignment is dropped silently, with no exception.
                if ((this._isEmbedded == false))
                {
                    this._privateLateBoundObject.Scope = value;
                }
            }
        }
        
        // Property indicating if the object is committed
        public bool AutoCommit { get; set;}

        // ManagementPath of the object
        public ManagementPath Path
        {
            get
            {
                // Embedded objects have no server path, so the getter yields null and the setter
                // below does nothing.
                if ((this._isEmbedded == true))
                {
                    return null;
                }
                else
                {
                    return this._privateLateBoundObject.Path;
                }
            }
            set
            {
                if ((this._isEmbedded == true))
                {
                    return;
                }
                // CheckIfProperClass(null, value, null) passes at once when value.ClassName
                // matches, ignoring case. Otherwise it builds an object from the path with a
                // default scope and checks its __CLASS and __DERIVATION values.
                if ((CheckIfProperClass(null, value, null) != true))
                {
                    throw new System.ArgumentException("Class name does not match.");
                }
                // Rebinding the path changes which WMI instance later reads, Put, Delete and
                // method calls act on.
                this._privateLateBoundObject.Path = value;
            }
        }
        
        // Static scope of the object
        public static ManagementScope StaticScope { get; set; }
        
        /// <summary>
        /// A null WMI value casts to a null array, so callers must check for null before indexing.
        /// </summary>
        public ushort[] AvailableRequestedStates
        {
            get
            {
                return ((ushort[])(this.LateBoundObject["AvailableRequestedStates"]));
            }
        }

        public string Caption
        {
            get
            {
                return ((string)(this.LateBoundObject["Caption"]));
            }
        }
        
        /// <summary>
        /// The ushort getter below maps a missing value to 0, so this flag is the only way to tell
        /// a real 0 from an absent value. ShouldSerializeCommunicationStatus relies on it as well.
        /// </summary>
        public bool IsCommunicationStatusNull
        {
            get
            {
                if ((this.LateBoundObject["CommunicationStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Returns 0 when the WMI value is null. Check IsCommunicationStatusNull first if 0 could
        /// be a meaningful value.
        /// </summary>
        public ushort CommunicationStatus
        {
            get
            {
                if ((this.LateBoundObject["CommunicationStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["CommunicationStatus"]));
            }
        }

        public string CreationClassName
        {
            get
            {
                return ((string)(this.LateBoundObject["CreationClassName"]));
            }
        }
        
        public string Description
        {
            get
            {
                return ((string)(this.LateBoundObject["Description"]));
            }
        }
        
        /// <summary>
        /// Same null test as the other Is…Null flags; ShouldSerializeDetailedStatus consults it.
        /// </summary>
        public bool IsDetailedStatusNull
        {
            get
            {
                if ((this.LateBoundObject["DetailedStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// A missing value and a stored 0 both come back as 0 here.
        /// </summary>
        public ushort DetailedStatus
        {
            get
            {
                if ((this.LateBoundObject["DetailedStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["DetailedStatus"]));
            }
        }

        public string ElementName
        {
            get
            {
                return ((string)(this.LateBoundObject["ElementName"]));
            }
        }
        
        /// <summary>
        /// Distinguishes an absent EnabledDefault from a real 0 returned by the getter below.
        /// </summary>
        public bool IsEnabledDefaultNull
        {
            get
            {
                if ((this.LateBoundObject["EnabledDefault"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public ushort EnabledDefault
        {
            get
            {
                if ((this.LateBoundObject["EnabledDefault"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["EnabledDefault"]));
            }
        }
        
        /// <summary>
        /// Distinguishes an absent EnabledState from a real 0 returned by the getter below.
        /// </summary>
        public bool IsEnabledStateNull
        {
            get
            {
                if ((this.LateBoundObject["EnabledState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Null maps to 0; a non-null value is unboxed directly, so it must already be a ushort or
        /// the cast throws.
        /// </summary>
        public ushort EnabledState
        {
            get
            {
                if ((this.LateBoundObject["EnabledState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["EnabledState"]));
            }
        }
        
        public bool IsHealthStateNull
        {
            get
            {
                if ((this.LateBoundObject["HealthState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// A missing HealthState is reported as 0, the same as a stored zero.
        /// </summary>
        public ushort HealthState
        {
            get
            {
                if ((this.LateBoundObject["HealthState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["HealthState"]));
            }
        }
        
        public bool IsInstallDateNull
        {
            get
            {
                if ((this.LateBoundObject["InstallDate"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// The raw value is a DMTF string that ToDateTime parses and shifts to local time. A
        /// missing value becomes DateTime.MinValue, and a malformed string throws
        /// ArgumentOutOfRangeException from ToDateTime.
        /// </summary>
        public System.DateTime InstallDate
        {
            get
            {
                if ((this.LateBoundObject["InstallDate"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["InstallDate"])));
                }
                else
                {
                    return System.DateTime.MinValue;
                }
            }
        }
        
        public string InstanceId
        {
            get
            {
                return ((string)(this.LateBoundObject["InstanceID"]));
            }
        }
        
        public string Name
        {
            get
            {
                return ((string)(this.LateBoundObject["Name"]));
            }
        }
        
        /// <summary>
        /// Distinguishes an absent OperatingStatus from a real 0 returned by the getter below.
        /// </summary>
        public bool IsOperatingStatusNull
        {
            get
            {
                if ((this.LateBoundObject["OperatingStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public ushort OperatingStatus
        {
            get
            {
                if ((this.LateBoundObject["OperatingStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["OperatingStatus"]));
            }
        }
        
        /// <summary>
        /// Returns null, not an empty array, when the WMI value is missing.
        /// </summary>
        public ushort[] OperationalStatus
        {
            get
            {
                return ((ushort[])(this.LateBoundObject["OperationalStatus"]));
            }
        }
        
        public string OtherEnabledState
        {
            get
            {
                return ((string)(this.LateBoundObject["OtherEnabledState"]));
            }
        }
        
        public string PrimaryOwnerContact
        {
            get
            {
                return ((string)(this.LateBoundObject["PrimaryOwnerContact"]));
            }
        }
        
        public string PrimaryOwnerName
        {
            get
            {
                return ((string)(this.LateBoundObject["PrimaryOwnerName"]));
            }
        }
        
        public bool IsPrimaryStatusNull
        {
            get
            {
                if ((this.LateBoundObject["PrimaryStatus"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public ushort PrimaryStatus
        {
            get
            {
                if ((this.LateBoundObject["PrimaryStatus"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["PrimaryStatus"]));
            }
        }
        
        /// <summary>
        /// Distinguishes an absent RequestedState from a real 0 returned by the getter below.
        /// </summary>
        public bool IsRequestedStateNull
        {
            get
            {
                if ((this.LateBoundObject["RequestedState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public ushort RequestedState
        {
            get
            {
                if ((this.LateBoundObject["RequestedState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["RequestedState"]));
            }
        }
        
        public bool IsStartedNull
        {
            get
            {
                if ((this.LateBoundObject["Started"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// A missing value is reported as false, so use IsStartedNull to tell absent from a real
        /// false.
        /// </summary>
        public bool Started
        {
            get
            {
                if ((this.LateBoundObject["Started"] == null))
                {
                    return System.Convert.ToBoolean(0);
                }
                return ((bool)(this.LateBoundObject["Started"]));
            }
        }
        
        public string StartMode
        {
            get
            {
                return ((string)(this.LateBoundObject["StartMode"]));
            }
        }
        
        public string Status
        {
            get
            {
                return ((string)(this.LateBoundObject["Status"]));
            }
        }
        
        /// <summary>
        /// Returns null, not an empty array, when the WMI value is missing.
        /// </summary>
        public string[] StatusDescriptions
        {
            get
            {
                return ((string[])(this.LateBoundObject["StatusDescriptions"]));
            }
        }
        
        public string SystemCreationClassName
        {
            get
            {
                return ((string)(this.LateBoundObject["SystemCreationClassName"]));
            }
        }
        
        public string SystemName
        {
            get
            {
                return ((string)(this.LateBoundObject["SystemName"]));
            }
        }
        
        public bool IsTimeOfLastStateChangeNull
        {
            get
            {
                if ((this.LateBoundObject["TimeOfLastStateChange"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Parsed the same way as InstallDate. An absent value gives DateTime.MinValue, and a bad
        /// string throws from ToDateTime.
        /// </summary>
        public System.DateTime TimeOfLastStateChange
        {
            get
            {
                if ((this.LateBoundObject["TimeOfLastStateChange"] != null))
                {
                    return ToDateTime(((string)(this.LateBoundObject["TimeOfLastStateChange"])));
                }
                else
                {
                    return System.DateTime.MinValue;
                }
            }
        }
        
        public bool IsTransitioningToStateNull
        {
            get
            {
                if ((this.LateBoundObject["TransitioningToState"] == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// A missing TransitioningToState is reported as 0, the same as a stored zero.
        /// </summary>
        public ushort TransitioningToState
        {
            get
            {
                if ((this.LateBoundObject["TransitioningToState"] == null))
                {
                    return System.Convert.ToUInt16(0);
                }
                return ((ushort)(this.LateBoundObject["TransitioningToState"]));
            }
        }

        /// <summary>
        /// Fast path: a path whose ClassName equals ManagementClassName, ignoring case and culture,
        /// passes without any lookup. For example "msvm_imagemanagementservice" matches. Any other
        /// path, including one with no class name, is checked by building an object from the path
        /// and testing it in the overload below.
        /// </summary>
        private bool CheckIfProperClass(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions optionsParam)
        {
            if (((path != null) 
                        && (string.Compare(path.ClassName, this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0)))
            {
                return true;
            }
            else
            {
                // The new object is built from the caller's scope and options, so a check that
                // reaches this branch reads the instance through that scope.
                return this.CheckIfProperClass(new ManagementObject(mgmtScope, path, optionsParam));
            }
        }
        
        /// <summary>
        /// Accepts an object whose __CLASS matches ManagementClassName, ignoring case. Failing
        /// that, it accepts one whose __DERIVATION array names that class anywhere. For example, a
        /// subclass listing Msvm_ImageManagementService among its ancestors passes.
        /// </summary>
        private bool CheckIfProperClass(ManagementBaseObject theObj)
        {
            if (((theObj != null) 
                        && (string.Compare(((string)(theObj["__CLASS"])), this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0)))
            {
                return true;
            }
            else
            {
                System.Array arrClasses = ((System.Array)(theObj["__DERIVATION"]));
                if ((arrClasses != null))
                {
                    int i = 0;
                    // Walks every ancestor name; the first case-insensitive match returns true,
                    // and an empty or null array falls through to false.
                    for (i = 0; (i < arrClasses.Length); i = (i + 1))
                    {
                        if ((string.Compare(((string)(arrClasses.GetValue(i))), this.ManagementClassName, true, CultureInfo.InvariantCulture) == 0))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Follows the System.ComponentModel ShouldSerialize naming convention, so property
        /// descriptors built by reflection call it. WmiValueTypeConverter reaches it through
        /// PropertyDescriptor.ShouldSerializeValue. It returns true only when the WMI value is
        /// present.
        /// </summary>
        private bool ShouldSerializeCommunicationStatus()
        {
            if ((this.IsCommunicationStatusNull == false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when DetailedStatus holds a value; an absent value is not serialized.
        /// </summary>
        private bool ShouldSerializeDetailedStatus()
        {
            if ((this.IsDetailedStatusNull == false))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeEnabledDefault()
        {
            if ((this.IsEnabledDefaultNull == false))
            {
                return true;
            }
            return false;
        }

        private bool ShouldSerializeEnabledState()
        {
            if ((this.IsEnabledStateNull == false))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True only when HealthState holds a value; an absent value is not serialized.
        /// </summary>
        private bool ShouldSerializeHealthState()
        {
            if ((this.IsHealthStateNull == false))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Parses the 25-character DMTF form yyyyMMddHHmmss.ffffff±UUU, where UUU is the UTC offset
        /// in minutes, into local time. A field written as asterisks keeps the matching
        /// DateTime.MinValue component: year 1, month 1, day 1, or zero for the time fields.
        /// </summary>
        private static System.DateTime ToDateTime(string dmtfDate)
        {
            System.DateTime initializer = System.DateTime.MinValue;
            int year = initializer.Year;
            int month = initializer.Month;
            int day = initializer.Day;
            int hour = initializer.Hour;
            int minute = initializer.Minute;
            int second = initializer.Second;
            long ticks = 0;
            string dmtf = dmtfDate;
            System.DateTime datetimeValue = System.DateTime.MinValue;
            string tempString = string.Empty;
            // A null, empty or wrong-length input all throw ArgumentOutOfRangeException before any
            // parsing. Only exactly 25 characters are accepted.
            if ((dmtf == null))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length == 0))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if ((dmtf.Length != 25))
            {
                throw new System.ArgumentOutOfRangeException();
            }
            try
            {
                // Fixed positions: 0–3 year, 4–5 month, 6–7 day, 8–9 hour, 10–11 minute, 12–13
                // second, 14 the dot, 15–20 microseconds, 21 the offset sign, 22–24 offset
                // minutes.
                tempString = dmtf.Substring(0, 4);
                if (("****" != tempString))
                {
                    year = int.Parse(tempString);
                }
                tempString = dmtf.Substring(4, 2);
                if (("**" != tempString))
                {
                    month = int.Parse(tempString);
                }
                tempString = dmtf.Substring(6, 2);
                if (("**" != tempString))
                {
                    day = int.Parse(tempString);
                }
                tempString = dmtf.Substring(8, 2);
                if (("**" != tempString))
                {
                    hour = int.Parse(tempString);
                }
                tempString = dmtf.Substring(10, 2);
                if (("**" != tempString))
                {
                    minute = int.Parse(tempString);
                }
                tempString = dmtf.Substring(12, 2);
                if (("**" != tempString))
                {
                    second = int.Parse(tempString);
                }
                tempString = dmtf.Substring(15, 6);
                if (("******" != tempString))
                {
                    // One tick is 100 nanoseconds, so microseconds times 10 gives ticks. For
                    // example "000250" becomes 2500 ticks.
                    ticks = long.Parse(tempString) * 10;
                }
                // int.Parse accepts a leading minus, so a field such as "-1" would parse. This
                // test rejects such negative values.
                if ((((((((year < 0) 
                            || (month < 0)) 
                            || (day < 0)) 
                            || (hour < 0)) 
                            || (minute < 0)) 
                            || (minute < 0)) 
                            || (second < 0)) 
                            || (ticks < 0))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch (System.Exception e)
            {
				// Every failure inside the try, including the range throw just above, comes out as
				// ArgumentOutOfRangeException carrying the inner exception's message.
				throw new ArgumentOutOfRangeException(null, e.Message);
            }
            // Built outside the try, so an impossible value such as month 13 throws straight from
            // the DateTime constructor, which is also an ArgumentOutOfRangeException.
            datetimeValue = new System.DateTime(year, month, day, hour, minute, second, 0);
            datetimeValue = datetimeValue.AddTicks(ticks);
            // Takes the local offset in effect at the parsed moment, so daylight saving time at
            // that date is taken into account.
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(datetimeValue);
            int UTCOffset = 0;
            int OffsetToBeAdjusted = 0;
            long OffsetMins = tickOffset.Ticks / TimeSpan.TicksPerMinute;
            tempString = dmtf.Substring(22, 3);
            // Only characters 22–24 are tested. When they are "***" the string has no offset, and
            // the time is returned as written without adjustment.
            if ((tempString != "***"))
            {
                // Includes the sign at position 21, so "+060" parses as 60 and "-300" as -300.
                tempString = dmtf.Substring(21, 4);
                try
                {
                    UTCOffset = int.Parse(tempString);
                }
                catch (System.Exception e)
                {
					throw new ArgumentOutOfRangeException(null, e.Message);
                }
                // Shifts from the string's offset to the local one. For example, 10:30 written
                // with +060 on a machine at +000 gives 0 − 60 = −60 minutes, so the result is
                // 09:30.
                OffsetToBeAdjusted = ((int)((OffsetMins - UTCOffset)));
                datetimeValue = datetimeValue.AddMinutes(OffsetToBeAdjusted);
            }
            return datetimeValue;
        }
        
        /// <summary>
        /// Inverse of ToDateTime. It writes date, time and six-digit microseconds, then the local
        /// UTC offset as a sign and three digits of minutes. The result is always 25 characters,
        /// which is the length ToDateTime requires.
        /// </summary>
        private static string ToDmtfDateTime(System.DateTime date)
        {
            string utcString = string.Empty;
            System.TimeSpan tickOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(date);
            long OffsetMins = tickOffset.Ticks / TimeSpan.TicksPerMinute;
            // Three digits can hold at most 999 minutes. A larger offset is replaced by converting
            // the value to UTC and writing "+000".
            if ((System.Math.Abs(OffsetMins) > 999))
            {
                date = date.ToUniversalTime();
                utcString = "+000";
            }
            else
            {
                if ((tickOffset.Ticks >= 0))
                {
                    // A non-negative offset is padded to three digits. For example, 60 minutes
                    // gives "+060".
                    utcString = ("+" + (tickOffset.Ticks / TimeSpan.TicksPerMinute).ToString().PadLeft(3, '0'));
                }
                else
                {
                    string strTemp = OffsetMins.ToString();
                    // Drops the minus from the number's text before padding. For example, −30
                    // gives "-30", then "30", then "030", so the suffix is "-030".
                    utcString = ("-" + strTemp.Substring(1, (strTemp.Length - 1)).PadLeft(3, '0'));
                }
            }
            // Each part is zero-padded to fixed width, giving 14 digits followed by the dot.
            string dmtfDateTime = ((((((date.Year.ToString().PadLeft(4, '0') + date.Month.ToString().PadLeft(2, '0')) + date.Day.ToString().PadLeft(2, '0')) + date.Hour.ToString().PadLeft(2, '0')) + date.Minute.ToString().PadLeft(2, '0')) + date.Second.ToString().PadLeft(2, '0')) + ".");
            System.DateTime dtTemp = new System.DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Subtracts the whole-second value to isolate the sub-second ticks, then multiplies by
            // 1000 and divides by ticks per millisecond, which is 10000. For example, 2500 ticks
            // becomes 250 microseconds and is written as "000250".
            long microsec = (((date.Ticks - dtTemp.Ticks) * 1000) / TimeSpan.TicksPerMillisecond);
            string strMicrosec = microsec.ToString();
            if ((strMicrosec.Length > 6))
            {
                strMicrosec = strMicrosec.Substring(0, 6);
            }
            // 15 characters of date and dot, plus 6 of microseconds, plus 4 of offset, gives 25.
            dmtfDateTime = ((dmtfDateTime + strMicrosec.PadLeft(6, '0')) + utcString);
            return dmtfDateTime;
        }
        
        /// <summary>
        /// True only when InstallDate holds a value; an absent date is not serialized.
        /// </summary>
        private bool ShouldSerializeInstallDate()
        {
            if ((this.IsInstallDateNull == false))
            {
                return true;
            }
            return false;
        }
        
        private bool ShouldSerializeOperatingStatus()
        {
            if ((this.IsOperatingStatusNull == false))
            {
                return true;
            }
            return false;
        }
        
        private bool ShouldSerializePrimaryStatus()
        {
            if ((this.IsPrimaryStatusNull == false))
            {
                return true;
            }
            return false;
        }
        
        private bool ShouldSerializeRequestedState()
        {
            if ((this.IsRequestedStateNull == false))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True only when Started holds a value, so an absent flag is not written out as false.
        /// </summary>
        private bool ShouldSerializeStarted()
        {
            if ((this.IsStartedNull == false))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True only when TimeOfLastStateChange holds a value; an absent date is not serialized.
        /// </summary>
        private bool ShouldSerializeTimeOfLastStateChange()
        {
            if ((this.IsTimeOfLastStateChangeNull == false))
            {
                return true;
            }
            return false;
        }
        
        private bool ShouldSerializeTransitioningToState()
        {
            if ((this.IsTransitioningToStateNull == false))
            {
                return true;
            }
            return false;
        }
        
        // Method to commit the changes from the System.Management object to the WMI object
        public void CommitObject()
        {
            // Put writes the local property values back to the WMI instance. Embedded objects have
            // no instance to write to, so nothing happens.
            if ((this._isEmbedded == false))
            {
                this._privateLateBoundObject.Put();
            }
        }
        
        // Method to commit the changes from the System.Management object to the WMI object
        public void CommitObject(PutOptions putOptions)
        {
            // Same as the overload above, but the given PutOptions control how the write is done.
            if ((this._isEmbedded == false))
            {
                this._privateLateBoundObject.Put(putOptions);
            }
        }
        
        // Private method to perform the object initialization
        private void Initialize()
        {
            // Every constructor runs this first, so _isEmbedded starts false and only the embedded
            // constructor sets it to true.
            this.AutoCommit = true;
            this._isEmbedded = false;
        }

        /// <summary>
        /// Builds a full object path from the four key values, each placed between double quotes
        /// exactly as given. For example, keys A, B, C and D produce
        /// ROOT\virtualization\v2:Msvm_ImageManagementService.CreationClassName="A",Name="B",SystemCreationClassName="C",SystemName="D".
        /// </summary>
        private static string ConstructPath(string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            string strPath = "ROOT\\virtualization\\v2:Msvm_ImageManagementService";
            strPath = (strPath + ("." + ("CreationClassName=" + ("\"" + (keyCreationClassName + "\"")))));
            strPath = (strPath + ("," + ("Name=" + ("\"" + (keyName + "\"")))));
            strPath = (strPath + ("," + ("SystemCreationClassName=" + ("\"" + (keySystemCreationClassName + "\"")))));
            strPath = (strPath + ("," + ("SystemName=" + ("\"" + (keySystemName + "\"")))));
            return strPath;
        }
        
        /// <summary>
        /// Validates the class before binding, so a mismatched path throws ArgumentException and no
        /// object is stored. SystemProperties and LateBoundObject both end up referring to the same
        /// new ManagementObject.
        /// </summary>
        private void InitializeObject(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.Initialize();
            // A null path skips the class check and leaves the object unbound until Path is
            // assigned.
            if ((path != null))
            {
                if ((CheckIfProperClass(mgmtScope, path, getOptions) != true))
                {
                    throw new System.ArgumentException("Class name does not match.");
                }
            }
            this._privateLateBoundObject = new ManagementObject(mgmtScope, path, getOptions);
            this.SystemProperties = new ManagementSystemProperties(this._privateLateBoundObject);
            this.LateBoundObject = this._privateLateBoundObject;
        }
        
        // Default constructor
        public ImageManagementService()
        {
            // With no scope, path or options, the object is not tied to any instance until the
            // Path setter is used.
            this.InitializeObject(null, null, null);
        }
        
        // Constructor taking the keys of a WMI object
        public ImageManagementService(string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            // The key strings go into the path unchanged through ConstructPath, and the default
            // scope is used.
            this.InitializeObject(null, new ManagementPath(ConstructPath(keyCreationClassName, keyName, keySystemCreationClassName, keySystemName)), null);
        }
        
        // Constructor taking a ManagementScope and the keys of a WMI object
        public ImageManagementService(ManagementScope mgmtScope, string keyCreationClassName, string keyName, string keySystemCreationClassName, string keySystemName)
        {
            this.InitializeObject(mgmtScope, new ManagementPath(ConstructPath(keyCreationClassName, keyName, keySystemCreationClassName, keySystemName)), null);
        }
        
        // Constructor taking the path to a WMI object as a ManagementPath and ObjectGetOptions
        public ImageManagementService(ManagementPath path, ObjectGetOptions getOptions)
        {
            // No scope is given, so the object uses the default scope. The options affect both the
            // class check and the later reads.
            this.InitializeObject(null, path, getOptions);
        }
        
        // Constructor taking a ManagementScope and the path to a WMI object
        public ImageManagementService(ManagementScope mgmtScope, ManagementPath path)
        {
            this.InitializeObject(mgmtScope, path, null);
        }
        
        // Constructor taking the path to a WMI object as a ManagementPath
        public ImageManagementService(ManagementPath path)
        {
            this.InitializeObject(null, path, null);
        }
        
        // Constructor taking a ManagementScope, the path to a WMI object and ObjectGetOptions
        public ImageManagementService(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.InitializeObject(mgmtScope, path, getOptions);
        }
        
        // Constructor taking an existing ManagementObject
        public ImageManagementService(ManagementObject theObject)
        {
            // C# overload resolution selects this constructor only when the argument's static type
            // is ManagementObject. It keeps the caller's object as the bound instance, so later
            // Put, Delete and method calls go to it.
            this.Initialize();
            if ((CheckIfProperClass(theObject) == true))
            {
                this._privateLateBoundObject = theObject;
                this.SystemProperties = new ManagementSystemProperties(this._privateLateBoundObject);
                this.LateBoundObject = this._privateLateBoundObject;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }
        
        // Constructor for embedded class
        public ImageManagementService(ManagementBaseObject theObject)
        {
            // A ManagementObject passed as ManagementBaseObject also lands here and is treated as
            // embedded. Only LateBoundObject and SystemProperties see it, and the bound field
            // stays null.
            this.Initialize();
            if ((this.CheckIfProperClass(theObject) == true))
            {
                this._embeddedObj = theObject;
                this.SystemProperties = new ManagementSystemProperties(theObject);
                this.LateBoundObject = this._embeddedObj;
                this._isEmbedded = true;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }
        
        /// <summary>
        /// Adapts a ManagementObjectCollection to ICollection. Count and IsSynchronized are passed
        /// through, and elements are turned into ImageManagementService objects only when copied or
        /// enumerated.
        /// </summary>
        public class ImageManagementServiceCollection : object, System.Collections.ICollection
        {
            
            private ManagementObjectCollection _privColObj;
            
            public ImageManagementServiceCollection(ManagementObjectCollection objCollection)
            {
                this._privColObj = objCollection;
            }

            public virtual int Count
            {
                get
                {
                    return this._privColObj.Count;
                }
            }

            public virtual bool IsSynchronized
            {
                get
                {
                    return this._privColObj.IsSynchronized;
                }
            }
            
            public virtual object SyncRoot
            {
                get
                {
                    // Returns this wrapper rather than anything from the inner collection, so code
                    // that locks on SyncRoot locks the wrapper.
                    return this;
                }
            }
            
            /// <summary>
            /// Copies the raw management objects first, then replaces each copied slot with a
            /// wrapper around the object it holds.
            /// </summary>
            public virtual void CopyTo(System.Array array, int index)
            {
                this._privColObj.CopyTo(array, index);
                int nCtr;
                for (nCtr = index; (nCtr < index + this._privColObj.Count); nCtr = (nCtr + 1))
                {
                    // Each slot from index to index + Count − 1 is cast to ManagementObject and
                    // replaced. The array must therefore accept both the raw objects and the
                    // wrappers, for example an object[].
                    array.SetValue(new ImageManagementService(((ManagementObject)(array.GetValue(nCtr)))), nCtr);
                }
            }
            
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                // Each call wraps a fresh enumerator from the inner collection.
                return new ImageManagementServiceEnumerator(this._privColObj.GetEnumerator());
            }

            public class ImageManagementServiceEnumerator : object, System.Collections.IEnumerator
            {
                
                private ManagementObjectCollection.ManagementObjectEnumerator _privObjEnum;
                
                public ImageManagementServiceEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    this._privObjEnum = objEnum;
                }
                
                /// <summary>
                /// A new ImageManagementService is constructed on every read of Current, so two
                /// reads return different wrapper instances. Each read also reruns the class check.
                /// </summary>
                public virtual object Current
                {
                    get
                    {
                        return new ImageManagementService(((ManagementObject)(this._privObjEnum.Current)));
                    }
                }
                
                public virtual bool MoveNext()
                {
                    return this._privObjEnum.MoveNext();
                }
                
                public virtual void Reset()
                {
                    this._privObjEnum.Reset();
                }
            }
        }

        /// <summary>
        /// TypeConverter that delegates every member to the default converter for the given type.
        /// ConvertTo additionally returns a placeholder when the property descriptor reports that
        /// the value should not be serialized.
        /// </summary>
        public class WmiValueTypeConverter : TypeConverter
        {
            private TypeConverter _baseConverter;
            
            private System.Type _baseType;
            
            public WmiValueTypeConverter(System.Type inBaseType)
            {
                // TypeDescriptor.GetConverter picks the converter registered for inBaseType; all
                // overrides below forward to it.
                this._baseConverter = TypeDescriptor.GetConverter(inBaseType);
                this._baseType = inBaseType;
            }
            
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type srcType)
            {
                return this._baseConverter.CanConvertFrom(context, srcType);
            }
            
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
            {
                return this._baseConverter.CanConvertTo(context, destinationType);
            }
            
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return this._baseConverter.ConvertFrom(context, culture, value);
            }

            public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary dictionary)
            {
                return this._baseConverter.CreateInstance(context, dictionary);
            }
            
            public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this._baseConverter.GetCreateInstanceSupported(context);
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributeVar)
            {
                return this._baseConverter.GetProperties(context, value, attributeVar);
            }
            
            public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this._baseConverter.GetPropertiesSupported(context);
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this._baseConverter.GetStandardValues(context);
            }
            
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this._baseConverter.GetStandardValuesExclusive(context);
            }
            
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this._baseConverter.GetStandardValuesSupported(context);
            }
            
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
            {
                // Enum types: a value already of the destination type is returned unchanged. A
                // null value whose property should not be serialized becomes the text
                // "NULL_ENUM_VALUE". Everything else goes to the base converter.
                if ((this._baseType.BaseType == typeof(System.Enum)))
                {
                    if (((value != null) 
                                && (value.GetType() == destinationType)))
                    {
                        return value;
                    }
                    if (((value == null) 
                                && (context != null)))
                    {
                        if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                        {
                            return "NULL_ENUM_VALUE";
                        }
                    }
                    return this._baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                // bool: only a null value whose property should not be serialized becomes an empty
                // string. A real true or false always goes through the base converter.
                if (((this._baseType == typeof(bool)) 
                            && (this._baseType.BaseType == typeof(System.ValueType))))
                {
                    if (((value == null) 
                                && (context != null)))
                    {
                        if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                        {
                            return "";
                        }
                    }
                    return this._baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                // Any other type: whenever the descriptor says not to serialize, the result is an
                // empty string even if a value is present. This branch dereferences
                // context.PropertyDescriptor, so it needs a context that carries one.
                if ((context != null))
                {
                    if ((context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                    {
                        return "";
                    }
                }
                return this._baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }
        
        /// <summary>
        /// Typed read-only view of the WMI system properties such as __CLASS, __PATH and
        /// __DERIVATION. ExpandableObjectConverter lets a property grid show it as a nested,
        /// expandable entry.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            
            /// <summary>
            /// Shares the object given by the outer class; nothing here changes it.
            /// </summary>
            private ManagementBaseObject _privateLateBoundObject;
            
            public ManagementSystemProperties(ManagementBaseObject managedObject)
            {
                this._privateLateBoundObject = managedObject;
            }
            
            public int Genus
            {
                get
                {
                    return ((int)(this._privateLateBoundObject["__GENUS"]));
                }
            }
            
            public string Class
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__CLASS"]));
                }
            }
            
            public string Superclass
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__SUPERCLASS"]));
                }
            }
            
            public string Dynasty
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__DYNASTY"]));
                }
            }
            
            public string Relpath
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__RELPATH"]));
                }
            }
            
            public int PropertyCount
            {
                get
                {
                    return ((int)(this._privateLateBoundObject["__PROPERTY_COUNT"]));
                }
            }
            
            public string[] Derivation
            {
                get
                {
                    return ((string[])(this._privateLateBoundObject["__DERIVATION"]));
                }
            }
            
            public string Server
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__SERVER"]));
                }
            }
            
            public string Namespace
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__NAMESPACE"]));
                }
            }
            
            public string PATH
            {
                get
                {
                    return ((string)(this._privateLateBoundObject["__PATH"]));
                }
            }
        }

        // Methods to get the collection of objects
        public static ImageManagementServiceCollection GetInstances()
        {
            // A null scope falls back to StaticScope or the default namespace. A null condition
            // and a null property list select every instance with all its properties.
            return GetInstances(null, null, null);
        }

        /// <summary>
        /// condition is the text of the WQL WHERE clause, without the word "where", passed to
        /// SelectQuery as given.
        /// </summary>
        public static ImageManagementServiceCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }
        
        /// <summary>
        /// Only the named properties are requested from WMI; every instance is still selected.
        /// </summary>
        public static ImageManagementServiceCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }
        
        public static ImageManagementServiceCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }
        
        /// <summary>
        /// The scope comes from the argument, then StaticScope, then a new scope on
        /// root\virtualization\v2. This overload lists the class's instances directly, with no
        /// query text.
        /// </summary>
        public static ImageManagementServiceCollection GetInstances(ManagementScope mgmtScope, EnumerationOptions enumOptions)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            ManagementPath PathObj = new ManagementPath();
            PathObj.ClassName = "Msvm_ImageManagementService";
            PathObj.NamespacePath = "root\\virtualization\\v2";
            ManagementClass clsObject = new ManagementClass(mgmtScope, PathObj, null);
            // Without caller options, EnsureLocatable is turned on so each returned object carries
            // a usable path for later method calls. Caller-supplied options are used exactly as
            // given.
            if ((enumOptions == null))
            {
                enumOptions = new EnumerationOptions();
                enumOptions.EnsureLocatable = true;
            }
            return new ImageManagementServiceCollection(clsObject.GetInstances(enumOptions));
        }
        
        public static ImageManagementServiceCollection GetInstances(ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }
        
        public static ImageManagementServiceCollection GetInstances(ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }
                
        /// <summary>
        /// Same scope fallback as above, but the WMI query is built with SelectQuery. The
        /// enumeration options are fixed here and cannot be overridden by the caller.
        /// </summary>
        public static ImageManagementServiceCollection GetInstances(ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if ((mgmtScope == null))
            {
                if ((StaticScope == null))
                {
                    mgmtScope = new ManagementScope();
                    mgmtScope.Path.NamespacePath = "root\\virtualization\\v2";
                }
                else
                {
                    mgmtScope = StaticScope;
                }
            }
            ManagementObjectSearcher ObjectSearcher = new ManagementObjectSearcher(mgmtScope, new SelectQuery("Msvm_ImageManagementService", condition, selectedProperties));
            EnumerationOptions enumOptions = new EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            return new ImageManagementServiceCollection(ObjectSearcher.Get());
        }
        
        // Method to create a new object of this type
        public static ImageManagementService CreateInstance()
        {
            // Creates a new instance only in memory from the class definition. It is written to
            // WMI when CommitObject calls Put, and it must pass the class check in the
            // ManagementObject constructor.
            ManagementScope mgmtScope = null;
            if ((StaticScope == null))
            {
                mgmtScope = new ManagementScope();
                mgmtScope.Path.NamespacePath = _createdWmiNamespace;
            }
            else
            {
                mgmtScope = StaticScope;
            }
            ManagementPath mgmtPath = new ManagementPath(_createdClassName);
            ManagementClass tmpMgmtClass = new ManagementClass(mgmtScope, mgmtPath, null);
            return new ImageManagementService(tmpMgmtClass.CreateInstance());
        }
        
        // Method to delete the instance described by this object
        public void Delete()
        {
            // Deletes the bound WMI instance itself. Unlike the method wrappers, this does not
            // check _isEmbedded first.
            this._privateLateBoundObject.Delete();
        }
        
        // Method AttachVirtualHardDisk of the WMI class
        public uint AttachVirtualHardDisk(bool assignDriveLetter, string path, bool readOnly, out ManagementPath job)
        {
            // Shared pattern of the method wrappers: get the parameter object for the named
            // method, fill the inputs, and call InvokeMethod synchronously. The "Job" output is
            // wrapped in a ManagementPath and ReturnValue is converted to uint. An embedded object
            // skips the call and returns 0 with job set to null.
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("AttachVirtualHardDisk");
                inParams["AssignDriveLetter"] = assignDriveLetter;
                inParams["Path"] = path;
                inParams["ReadOnly"] = readOnly;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("AttachVirtualHardDisk", inParams, null);
                // The null-conditional operators guard only the Job lookup; the ReturnValue read
                // below still uses outParams directly.
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method CompactVirtualHardDisk of the WMI class
        public uint CompactVirtualHardDisk(ushort mode, string path, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("CompactVirtualHardDisk");
                // mode is passed through as a ushort; its meaning is not checked here.
                inParams["Mode"] = mode;
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("CompactVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method ConvertVirtualHardDisk of the WMI class
        public uint ConvertVirtualHardDisk(string sourcePath, string virtualDiskSettingData, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("ConvertVirtualHardDisk");
                inParams["SourcePath"] = sourcePath;
                // The setting data is passed as the string given; its content is not checked here.
                inParams["VirtualDiskSettingData"] = virtualDiskSettingData;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("ConvertVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method CreateVirtualFloppyDisk of the WMI class
        public uint CreateVirtualFloppyDisk(string path, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("CreateVirtualFloppyDisk");
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("CreateVirtualFloppyDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

        // Method CreateVirtualHardDisk of the WMI class
        public uint CreateVirtualHardDisk(string virtualDiskSettingData, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("CreateVirtualHardDisk");
                // The only input is the setting-data string, passed through unchanged.
                inParams["VirtualDiskSettingData"] = virtualDiskSettingData;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("CreateVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method GetVirtualHardDiskSettingData of the WMI class
        public uint GetVirtualHardDiskSettingData(string path, out ManagementPath job, out string settingData)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("GetVirtualHardDiskSettingData");
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("GetVirtualHardDiskSettingData", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                // Convert.ToString turns a null SettingData into an empty string. Callers
                // therefore see "" rather than null when the call succeeds without data; null
                // appears only on the embedded path.
                settingData = System.Convert.ToString(outParams.Properties["SettingData"].Value);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                settingData = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method GetVirtualHardDiskState of the WMI class
        public uint GetVirtualHardDiskState(string path, out ManagementPath job, out string state)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("GetVirtualHardDiskState");
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("GetVirtualHardDiskState", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                // A missing State value becomes an empty string through Convert.ToString, while
                // the embedded path sets state to null.
                state = System.Convert.ToString(outParams.Properties["State"].Value);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                state = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method MergeVirtualHardDisk of the WMI class
        public uint MergeVirtualHardDisk(string destinationPath, string sourcePath, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("MergeVirtualHardDisk");
                // Both paths are passed unchanged; this wrapper does not check them.
                inParams["DestinationPath"] = destinationPath;
                inParams["SourcePath"] = sourcePath;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("MergeVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method RequestStateChange of the WMI class
        public uint RequestStateChange(ushort requestedState, System.DateTime timeoutPeriod, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("RequestStateChange");
                inParams["RequestedState"] = requestedState;
                // The DateTime is converted by ToDmtfDateTime into the 25-character DMTF form,
                // using the local UTC offset, before it is sent.
                inParams["TimeoutPeriod"] = ToDmtfDateTime(timeoutPeriod);
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("RequestStateChange", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method ResizeVirtualHardDisk of the WMI class
        public uint ResizeVirtualHardDisk(ulong maxInternalSize, string path, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("ResizeVirtualHardDisk");
                // The size is passed as a ulong, unchanged.
                inParams["MaxInternalSize"] = maxInternalSize;
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("ResizeVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method SetParentVirtualHardDisk of the WMI class
        public uint SetParentVirtualHardDisk(string childPath, bool ignoreIdMismatch, string leafPath, string parentPath, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                // Builds the parameter object in one step. It is the only wrapper that guards the
                // ReturnValue read: when outParams is null, Convert.ToUInt32(null) yields 0.
                ManagementBaseObject inParams = this._privateLateBoundObject.GetMethodParameters("SetParentVirtualHardDisk");
                inParams["ChildPath"] = childPath;
                inParams["IgnoreIDMismatch"] = ignoreIdMismatch;
                inParams["LeafPath"] = leafPath;
                inParams["ParentPath"] = parentPath;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("SetParentVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(((outParams != null) ? outParams.Properties["ReturnValue"].Value : null));
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method SetVirtualHardDiskSettingData of the WMI class
        public uint SetVirtualHardDiskSettingData(string virtualDiskSettingData, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("SetVirtualHardDiskSettingData");
                inParams["VirtualDiskSettingData"] = virtualDiskSettingData;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("SetVirtualHardDiskSettingData", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method StartService of the WMI class
        public uint StartService()
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                // Passing null inParams calls the method with no arguments, so there is no Job
                // output to return.
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("StartService", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method StopService of the WMI class
        public uint StopService()
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                // Called with no arguments, like StartService; only ReturnValue is read back.
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("StopService", inParams, null);
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method ValidatePersistentReservationSupport of the WMI class
        public uint ValidatePersistentReservationSupport(string path, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("ValidatePersistentReservationSupport");
                // Uses the same invoke pattern as the other wrappers, with Path as the only input.
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("ValidatePersistentReservationSupport", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }
        
        // Method ValidateVirtualHardDisk of the WMI class
        public uint ValidateVirtualHardDisk(string path, out ManagementPath job)
        {
            if ((this._isEmbedded == false))
            {
                ManagementBaseObject inParams = null;
                inParams = this._privateLateBoundObject.GetMethodParameters("ValidateVirtualHardDisk");
                // Uses the same invoke pattern as the other wrappers, with Path as the only input.
                inParams["Path"] = path;
                ManagementBaseObject outParams = this._privateLateBoundObject.InvokeMethod("ValidateVirtualHardDisk", inParams, null);
                job = new ManagementPath(outParams?["Job"]?.ToString());
                return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
            }
            else
            {
                job = null;
                return System.Convert.ToUInt32(0);
            }
        }

		/// <summary>
		/// Disposes the bound ManagementObject the first time only. For embedded instances that
		/// field is null, so nothing is released and the caller's object is left alone. The
		/// disposing argument is not consulted, and the flag is set either way, so repeated calls
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
        {
            if ((this._disposedValue == false))
            {
                this._privateLateBoundObject?.Dispose();
            }
            this._disposedValue = true;
        }
        
        /// <summary>
        /// Runs the dispose logic with disposing set to true.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
