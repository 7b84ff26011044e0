using System;
using System.Collections;
using System.Management.Instrumentation;
using System.Diagnostics;

using USH_Managed;

namespace USHProvider
{
    /// <summary>
    /// Welnelor_CVVersions entity
    /// </summary>
    [ManagementEntity(Name = "Welnelor_CVVersions")]
    public class CVVersionsProvider
    {
        /// <summary>
        /// The Property.
        /// </summary>
        String m_oProperty;
        
        /// <summary>
        /// By defining a property of type ManagementKeyAttribute you are telling the 
        /// instrumentation layer that the associated type is a key and should be exposed
        /// to management clients as such.  You can have more than one key on an instance.
        /// (POSSIBLE VALUES: 0..n instances of this attribute) 
        /// </summary>
        [ManagementKey] public string Name
        {
            get
            {
                String m_uniqueKey = "not initialized";
                try
                {
                    // A null field, left when the bind key was null or empty, throws here; the
                    // catch turns that into "not initialized".
                    if (m_oProperty.Length > 0)
                    {
                        // Splits on every ':', so only the text before the first colon becomes the
                        // key.
                        String[] m_entries = m_oProperty.Split(new Char[] {':'});
                        m_uniqueKey = m_entries[0];
                    }
                }
                catch (Exception m_exception)
                {
                    Trace.WriteLine(m_exception.Message);
                }
                return m_uniqueKey;
            }
        }

        /// <summary>
        /// By defining a property of type ManagementProbeAttribute you are telling the 
        /// instrumentation layer that the associated type is a probe and should be exposed
        /// to management clients as such.
        /// </summary>
        [ManagementProbe] public string Value
        {
            get
            {
                String m_probeValue = "not initialized";
                try
                {
                    if (m_oProperty.Length > 0)
                    {
                        String[] m_entries = m_oProperty.Split(new Char[] {':'}, 2);
                        // Takes all after the first colon: "A:B:C" yields "B:C". A line without a
                        // colon throws here and the catch keeps "not initialized".
                        m_probeValue = m_entries[1];
                    }
                }
                catch (Exception m_exception)
                {
                    Trace.WriteLine(m_exception.Message);
                }
                return m_probeValue;
            }
        }

        /// <summary>
        ///      Constructor that takes the unique key values.
        /// </summary>
		[ManagementBind] public CVVersionsProvider(String Name)
        {
            try
            {
                // An empty or null key leaves the field null; the property getters then report
                // "not initialized".
                if (Name.Length > 0)
                {
                    m_oProperty = Name;
                }
            }
            catch (Exception m_exception)
            {
                Trace.WriteLine(m_exception.Message);
            }
        }
        /// <summary>
        ///      Enumerator that returns an instance of the class for each instance.
        /// </summary>
		[ManagementEnumerator] public static IEnumerable Enumerate()
        {
            if (Trace.Listeners["CVVersions"] == null)
            {
                Trace.Listeners.Add(new TextWriterTraceListener(System.Console.Out, "CVVersions"));
            }
            Trace.AutoFlush = true;
            Trace.WriteLine("Entering Enumerate");
            // Emits one instance per non-empty line: version lines first, then device status
            // lines. Each line is kept whole as "name:value", and Name and Value split it again
            // when read.
            string buffer = API.ush_ver;
            String[] colProp = buffer.Split(new Char[] {'\n'});
            
            foreach (String Property in colProp)
            {
                if (Property.Length > 0)
				{
                    yield return new CVVersionsProvider(Property);
				}
            }

            buffer = API.device_status;
            colProp = buffer.Split(new Char[] {'\n'});
            
            foreach (String Device in colProp)
            {
                if (Device.Length > 0)
                {
                    yield return new CVVersionsProvider(Device);
                }
            }
            Trace.WriteLine("Exiting Enumerate");
        }
    }
}
