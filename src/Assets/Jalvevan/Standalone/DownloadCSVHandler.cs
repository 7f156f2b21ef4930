/*
 * Exports every stored test result to a CSV file the user picks. Awake registers onShareCSV for
 * the SHARE_CSV_RESULTS message, and OnDestroy removes it again. When the message arrives,
 * onShareCSV opens a save dialog filtered to .csv and hands the chosen path to writeCSV. writeCSV
 * builds the whole text in memory, with a localized header row and then one row per loaded result,
 * and writes it as UTF-8, replacing any file already at that path.
 */
using UnityEngine;

namespace Assets.Jalvevan.Standalone
{
    using SFB;
    using Prime31.MessageKit;
    using global::Jalvevan;
    using global::Jalvevan.Store;
    using global::Jalvevan.Store.DataModel;

    internal class DownloadCSVHandler : MonoBehaviour
    {
        void Awake()
        {
            MessageKit.addObserver(ShareEvent.SHARE_CSV_RESULTS, onShareCSV);
        }

        void OnDestroy()
        {
            // Pairs with the registration in Awake, so the message kit stops calling this
            // component once it is destroyed.
            MessageKit.removeObserver(ShareEvent.SHARE_CSV_RESULTS, onShareCSV);
        }

        void onShareCSV()
        {
            var extensions = new[] {
                new ExtensionFilter("CSV File", "csv"),
            };
            // Nothing in this class hides the cursor again afterwards.
            Cursor.visible = true;
            string path = StandaloneFileBrowser.SaveFilePanel("Save File", string.Empty,"My Jalvevan Results", extensions);
            // A null or empty path ends the export without creating or changing any file.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            
            writeCSV(path);
        }

        void writeCSV(string file)
        {
            // The whole text is built before the file is opened, so an exception while loading
            // results leaves the target file untouched.
            System.Text.StringBuilder csv = new System.Text.StringBuilder();

            //Add the column headers 
            csv.AppendFormat("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\n",LocalizationText.GetTextOrKey("Id"),
                                                                                LocalizationText.GetTextOrKey("Date"), 
                                                                                LocalizationText.GetTextOrKey("Latency"), 
                                                                                LocalizationText.GetTextOrKey("Download"), 
                                                                                LocalizationText.GetTextOrKey("Upload"), 
                                                                                LocalizationText.GetTextOrKey("ConnType"), 
                                                                                LocalizationText.GetTextOrKey("ServerName"), 
                                                                                LocalizationText.GetTextOrKey("Lat"), 
                                                                                LocalizationText.GetTextOrKey("Lon"), 
                                                                                LocalizationText.GetTextOrKey("InternalIp"), 
                                                                                LocalizationText.GetTextOrKey("ExternalIp"));
            ResultPersistenceManager pm = GlobalTestConfiguration.Instance.GetResultPersistenceManager();
            // Passing int.MaxValue as the limit asks the persistence manager for all stored
            // results.
            System.Collections.IEnumerable results = pm.LoadResults(int.MaxValue);
            // Each element is cast to JalvevanResult, so an element of another type throws
            // InvalidCastException. Only the server name has its commas replaced with spaces. The
            // date is formatted before the invariant culture is applied, so month abbreviations
            // follow the current culture.
            foreach (JalvevanResult result in results)
            {
                // Figures are written with a decimal point in every locale, so no comma splits a
                // column.
                csv.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}\n",result.Guid, 
                                                                            result.StartedDate.ToString("MMM/dd/yyyy H:mm"),
                                                                            result.LatencyMS,
                                                                            result.DownloadMbps,
                                                                            result.UploadMbps,
                                                                            NetworkConnectionType.AsString(result.connectionType),
                                                                            result.ServerName.Replace(',',' '),
                                                                            result.Latitude,
                                                                            result.Longitude,
                                                                            result.PreDeviceIp,
                                                                            result.PublicIp);
            }
            
            // Passing false overwrites any existing file. Encoding.UTF8 makes StreamWriter write a
            // byte order mark first. The using block closes the file even if Write throws.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file, false, System.Text.Encoding.UTF8))
            {
                sw.Write(csv.ToString());
            }
        }


    }
}
