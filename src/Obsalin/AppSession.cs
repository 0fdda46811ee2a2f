/*
 * Holds one user's mutable scraping session, which the rest of the tool reads and changes through
 * public settable properties with no locking of its own. The constructor gives every member a
 * known starting value: positions at 1, a limit of 10, flags off, counters at zero and empty
 * lists. After that, SetData swaps in a new results list and a new logs list together and stamps
 * LastUpdate. Other setters leave LastUpdate unchanged, so it reflects the constructor and SetData
 * calls but not direct property edits.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        /// <summary>
        /// Kode Pengguna
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Nama Pengguna
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Terakhir di proses
        /// </summary>
        public string LastProcess { get; set; }
        /// <summary>
        /// Pencarian terakhir
        /// </summary>
        public string SearchKeyword { get; set; }
        /// <summary>
        /// Category Pencarian
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// Batesan perusahaan yang di serap/di filter, contoh : max limit 10 item yang akan di gunakan atau di simpan ke db
        /// </summary>
        public int TargetLimit { get; set; }
        /// <summary>
        /// Mengaktfikan Debugging Program (jika aktif akan menyimpan hasil html pencarian dalam file <i>Document.html</i>)
        /// </summary>
        public bool IsDebug { get; set; }
        /// <summary>
        /// Load gambar pada program
        /// </summary>
        public bool IsLoadImage { get; set; }
        /// <summary>
        /// ke berapa urutan pagenya.
        /// </summary>
        public int Page { get; set; }
        /// <summary>
        /// Merupakan jumlah ke berapa dari lead ke XX
        /// </summary>
        public int ScrollKe { get; set; }

        /// <summary>
        /// Sedang melakukan scroll process
        /// </summary>
        public bool IsProcessing { get; set; }
        /// <summary>
        /// Hentikan proses scroll
        /// </summary>
        public bool IsStopScroll { get; set; }

        /// <summary>
        /// Global Settings Auto Save 10 menit sekali
        /// </summary>
        public AppSettings Cfg { get; set; }
        /// <summary>
        /// Target ambil perusahan
        /// </summary>
        public List<LeadTarget> Targets { get; set; }
        /// <summary>
        /// Hasil akhir Lead
        /// </summary>
        public List<Lead> Results { get; set; }
        /// <summary>
        /// Semua riwayat/log program
        /// </summary>
        public List<Log> Logs { get; set; }
        /// <summary>
        /// semua Item list/id Lead
        /// </summary>
        public List<string> ListIds { get; set; }
        /// <summary>
        /// Semua item List/id mentah html
        /// </summary>
        public List<string> ListIdsStr { get; set; }
        /// <summary>
        /// Terakhir kali melakukan insert jumlahnya
        /// </summary>
        public int JmlInsert { get; set; }
        /// <summary>
        /// terakhir kali melakukan update jumlahnya
        /// </summary>
        public int JmlUpdate { get; set; }
        /// <summary>
        /// Terakhir kali melakukan ignored jumlahnya
        /// </summary>
        public int JmlIgnored { get; set; }
        /// <summary>
        /// Terakhir kali proses berubah
        /// </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// The code, name and cfg arguments are stored as given and are not checked, so a null cfg
        /// leaves Cfg null for every later reader.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            TargetLimit = 10;
            IsDebug = false;
            IsLoadImage = false;
            // Page and ScrollKe both start at 1, so they count from one rather than zero.
            Page = 1;
            ScrollKe = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            // Each collection starts empty rather than null, so callers can add to it, count it or
            // iterate it at once without a null check.
            Targets = new List<LeadTarget>();
            Results = new List<Lead>();
            Logs = new List<Log>();
            ListIds = new List<string>();
            ListIdsStr = new List<string>();
            // The insert, update and ignored counters start at zero, so a fresh session reports no
            // saved, updated or skipped records.
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // LastUpdate holds UTC time, so any age check against it must use DateTime.UtcNow and
            // not local time.
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Fungsi untuk mengupdate hasil lead dan logs sekaligus
        /// </summary>
        /// <param name="results"></param>
        /// <param name="logs"></param>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            // Both lists are stored by reference, not copied, so later changes the caller makes to
            // the same list objects appear in the session. A null argument is stored as null and
            // replaces the empty list.
            Results = results;
            Logs = logs;
            // The timestamp is taken after both lists are assigned, so it marks the moment the
            // pair was replaced.
            LastUpdate = DateTime.UtcNow;
        }
    }
}
