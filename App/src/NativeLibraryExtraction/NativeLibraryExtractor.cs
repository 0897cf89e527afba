/*
 * Extracts native libraries embedded as manifest resources of the executing assembly into the temp
 * directory and returns the file path. A static table maps each Platform to one shared
 * NativeLibraryInfo. Its IsExtracted flag records whether this process has already written or
 * verified the file. ExtractLibrary and DeleteExtractedLibraries take the same static lock, so
 * extraction, hash checks, deletion and flag changes never interleave across threads or instances.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace NativeLibraryExtraction
{
    using Platforms;
    using NativeLibraryModels;
    using LibraryExtraction;
    using QuateLin.Common.Exceptions;
    using QuateLin.Common.Log;
    using QuateLin.Common.Resources;
    using QuateLin.Common.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    internal class NativeLibraryExtractor : LibraryExtractorBase
    {
        /// <summary>
        /// Static, so one lock serializes every NativeLibraryExtractor in the process, not just one
        /// instance; ExtractLibrary and DeleteExtractedLibraries each hold it for their whole body.
        /// </summary>
        private static readonly object SyncRoot;

        /// <summary>
        /// Built once in the static constructor with three entries; the values are shared objects,
        /// so an IsExtracted change made through one extractor is seen by all of them.
        /// </summary>
        private static readonly Dictionary<Platform, NativeLibraryInfo> Libraries;

        /// <summary>
        /// Indexes the table directly, so a Platform without an entry throws KeyNotFoundException
        /// here, before any extraction is attempted.
        /// </summary>
        public string GetLibraryPath(Platform platform)
        {
            NativeLibraryInfo library = Libraries[platform];
            return this.ExtractLibrary(library);
        }

        /// <summary>
        /// Returns the temp-directory path for the library, writing the file first if needed; it
        /// returns null only when an exception escapes the inner handlers, such as one thrown while
        /// computing the path.
        /// </summary>
        public string ExtractLibrary(NativeLibraryInfo library)
        {
            lock (SyncRoot)
            {
                try
                {
                    string path = Path.Combine(Path.GetTempPath(), library.FileName);
                    // Fast path: once the flag is set, an existing file is used without being
                    // hashed again.
                    if (File.Exists(path) && library.IsExtracted)
                    {
                        return path;
                    }
                    try
                    {
                        // A file that is present but not flagged, such as one left by an earlier
                        // process, is kept only if its MD5 matches the expected hash; otherwise it
                        // is deleted and written again from the resource.
                        if (File.Exists(path))
                        {
                            // Plain string equality, so the stored hash must use the same casing
                            // and format that Utils.GetMD5HashFromFile produces.
                            if (Utils.GetMD5HashFromFile(path) == library.Hash)
                            {
                                library.IsExtracted = true;
                                return path;
                            }
                            File.Delete(path);
                        }
                        using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(library.FullResourceName))
                        {
                            // GetManifestResourceStream returns null when no resource has that
                            // name; the exception thrown here is caught by the general handler
                            // below and logged, not passed to the caller.
                            if (manifestResourceStream == null)
                            {
                                throw new RDCCInternalException(new NonLocalizableString("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$D1BL/hSohDW8zjyl5++pwo/qTuIRaIv7P65EXNOArPRXPX12wr4F2Rz5hOCM4i+Soceq81u0d9hGdMiPpdhIWIpQ==#" + library.FullResourceName + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$0xvUD8I1R6XHXLnEME1ihA==#"));
                            }
                            // FileMode.Create truncates any file already at the path, and
                            // FileShare.None keeps other openers out while the copy runs.
                            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                            {
                                manifestResourceStream.CopyTo(fileStream);
                            }
                        }
                        // Reached only after a complete copy; on any failure the flag stays false,
                        // so the next call tries again.
                        library.IsExtracted = true;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        LogProvider.Log.Warn(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$yHtcHOKY/PxPf2O9QBkjRA==#" + library.FileName + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$ugagA45VyHqokubI1Io/IHYqisM8ddB3xCygC85R5oP8AcQ==#");
                    }
                    catch (Exception exception)
                    {
                        LogProvider.Log.Error(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$yHtcHOKY/PxPf2O9QBkjRA==#" + library.FileName + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$kZqABLjfB7iXaVXRSCz+3Q==#", exception);
                    }
                    // Returned even after a logged failure, so the file at this path may be
                    // missing or may not match the expected hash.
                    return path;
                }
                catch (Exception exception)
                {
                    LogProvider.Log.Error(this, string.Format("#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$E59hwCaiBgBqQmEufrnyfavEuD1MH4KcKu8ZlIPhLMiA=#", library.Platform), exception);
                    return null;
                }
            }
        }

        /// <summary>
        /// Removes only files whose flag is set, meaning files this process wrote or verified, and
        /// clears each of those flags; files that are on disk but were never flagged are left
        /// alone.
        /// </summary>
        public void DeleteExtractedLibraries()
        {
            lock (SyncRoot)
            {
                foreach (NativeLibraryInfo library in Libraries.Values)
                {
                    // Each library has its own try block, so a failure on one is logged and the
                    // loop moves on; a library whose deletion failed keeps IsExtracted true.
                    try
                    {
                        string path = Path.Combine(Path.GetTempPath(), library.FileName);
                        if (!File.Exists(path) || !library.IsExtracted)
                        {
                            continue;
                        }
                        File.Delete(path);
                        library.IsExtracted = false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        LogProvider.Log.Warn(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$fFUdNNR05Z8H6fNjQZbJwJAFyPENHuOV#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$W7JwsubhsSrnTKQbu+zIlkk8FAed5IpV8XHQFLASbp3A=#" + library.FileName + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$fjzAMzvfPS3sufcKRWxAE9jN9Hpa98Ep/fnJSlkc1uyk=#");
                    }
                    catch (Exception exception)
                    {
                        LogProvider.Log.Error(this, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$fFUdNNR05Z8H6fNjQZbJwJAFyPENHuOV#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$W7JwsubhsSrnTKQbu+zIlkk8FAed5IpV8XHQFLASbp3A=#" + library.FileName + "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$ETMotl6eaT5NhAxEzNBxi7HLg+Dd9T40Boahrdkqyxto=#", exception);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shared table entry itself, so a change to IsExtracted made through the
        /// result also affects the extractor.
        /// </summary>
        public NativeLibraryInfo GetLibraryInfo(Platform platform)
        {
            return Libraries[platform];
        }

        public NativeLibraryExtractor()
        {
        }

        /// <summary>
        /// Runs once before the type is first used; every table entry uses the three-argument
        /// NativeLibraryInfo constructor, so each library's resource name is the same as its file
        /// name.
        /// </summary>
        static NativeLibraryExtractor()
        {
            SyncRoot = new object();
            // Primary chooses between two builds by process bitness, so a 32-bit process on a
            // 64-bit system gets the 32-bit build. Either way it is stored under the same key.
            Libraries = new Dictionary<Platform, NativeLibraryInfo>
            {
                {
                    Platform.Primary,
                    Environment.Is64BitProcess ? new NativeLibraryInfo(Platform.Primary, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$nQi4BvW2t6B/jrZ07hRoGaP47qntMuQLpDsdqexzr2k7g9tLH7hW788Gc4wME8aWcGDV#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$rlRAHUpYsg4qyt4j/uNRqBrrF6GkaW2Zm+Avbo2uaq0=#", "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$Ue+k6QqqjEIMsy8PJlhLs5X4GBdaZEpuLm1Q/lVcu04V9I3kHCXwgjA4sY0gRPJlNIovJyTkSICm579Y4Blb3Q==#") : new NativeLibraryInfo(Platform.Primary, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$nQi4BvW2t6B/jrZ07hRoGaP47qntMuQLpDsdqexzr2k7g9tLH7hW788Gc4wME8aWcGDV#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$1BVQenKnpgZ7KPYHyI1JU1Ovn9bGmUR0ru2Dc+m+BUEk#", "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$z2gKMzfXKlE8qT2cve+jAN+WqJ8gpmMmOXfGk/Z+jbZzUqmgb0nQlELGS9QIApApQ+NXvAAFSu4szKgMd/g==#")
                },
                {
                    Platform.Secondary,
                    new NativeLibraryInfo(Platform.Secondary, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$SydnSYfK70Asfp+nKma31MA9BOUV3bSE2R/ktnKHpP2jEZiBPVVeQCMLGcT1kdVjX5B6#", "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$7wV4lCBqkC5G+oC9Sspc3EtVX13L9RPUN/q49qQI71jw=#")
                },
                {
                    Platform.Tertiary,
                    new NativeLibraryInfo(Platform.Tertiary, "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$KViESi9rgFRweDvrLl3paOPAfdzymzzUBeSaTFzjhx7YKhxDEUZwvIk5SpBzwz02Rt#", "#=qGze2r7kzAJ6cTuVGKv5uzH7FmMR$ThjqzdOd4cRZqDxpmsYSY4RPRNBI89YpVAjfgtFc9oVY=#")
                }
            };
        }
    }
}
