using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using TorviTor.wmi;

namespace TorviTor
{
    /// <summary>
    /// The JSON result of CreateSnapshot and DestroySnapshot: an overall result, the results of
    /// each VM's task (added from parallel tasks) and the exceptions of the tasks that failed.
    /// Exceptions are written as their type and message.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TtResult))]
    [KnownType(typeof(VirtualSystemSettingData))]
    public class TtResult
    {
        private readonly string _message;

        public TtResult()
        {
        }

        public TtResult(Exception result)
        {
            Result = result;
        }

        public TtResult(string message)
        {
            _message = message;
        }

        public Exception Result { get; set; }

        public ConcurrentBag<object> InnerResults { get; } = new ConcurrentBag<object>();

        public List<Exception> InnerExceptions { get; set; } = new List<Exception>();

        [DataMember(Name = "Result", Order = 0)]
        private string ResultText
        {
            get { return Result == null ? _message : Describe(Result); }
            set { throw new NotSupportedException(); }
        }

        [DataMember(Name = "InnerResults", Order = 1)]
        private object[] InnerResultList
        {
            get { return InnerResults.ToArray(); }
            set { throw new NotSupportedException(); }
        }

        [DataMember(Name = "InnerExceptions", Order = 2)]
        private string[] InnerExceptionList
        {
            get { return InnerExceptions.Select(Describe).ToArray(); }
            set { throw new NotSupportedException(); }
        }

        private static string Describe(Exception exception)
        {
            return exception.GetType().FullName + ": " + exception.Message;
        }
    }
}
