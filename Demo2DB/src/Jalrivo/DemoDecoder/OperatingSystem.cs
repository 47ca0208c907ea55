/*
 * Collects machine details for the log header. Machine name, OS version string, runtime version
 * and processor count come from System.Environment. OS caption, manufacturer and architecture come
 * from WMI queries on Win32_OperatingSystem. Every method that returns a string catches any
 * exception and returns a fixed not-found text, so a failed query never stops the log setup.
 */
using System;
using System.Management;

namespace Jalrivo.DemoDecoder {
    class OperatingSystem {
        public OperatingSystem() { }

        public string GetOSName() {
            try {
                string result = null;

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                using (ManagementObjectCollection results = searcher.Get()) {
                    // If the query returns several rows, the last row's value is kept; with no
                    // rows the method returns null, not the not-found text.
                    foreach (ManagementObject os in results) {
                        // A missing property or a null value throws inside the try, so the caller
                        // gets the not-found text.
                        result = os["Caption"].ToString();
                    }
                }

                return result;
            } catch {
                return "cannot be found!";
            }
        }

        public string GetMachineName() {
            try {
                return System.Environment.MachineName;
            } catch {
                return "cannot be found!";
            }
        }

        public string GetOSVersion() {
            try {
                return System.Environment.OSVersion.VersionString;
            } catch {
                return "cannot be found!";
            }
        }

        /// <summary>
        /// These two lack a try and return the Environment values as they are.
        /// </summary>
        public Version GetNETVersion() {
            return System.Environment.Version;
        }

        public int GetCPUCount() {
            return System.Environment.ProcessorCount;
        }

        public string GetManufacturer() {
            try {
                string result = null;

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                using (ManagementObjectCollection results = searcher.Get()) {
                    foreach (ManagementObject os in results) {
                        result = os["Manufacturer"].ToString();
                    }
                }

                return result;
            } catch {
                return "cannot be found!";
            }
        }

        public string GetOSArchitecture() {
            try {
                string result = null;

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
                using (ManagementObjectCollection results = searcher.Get()) {
                    foreach (ManagementObject os in results) {
                        result = os["OSArchitecture"].ToString();
                    }
                }

                return result;
            } catch {
                return "Cannot be found!";
            }
        }
    }
}
