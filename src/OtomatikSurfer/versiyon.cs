/*
 * Entity class for the versiyon set: an integer key plus a version number, an active flag and a
 * URL.
 */
namespace OtomatikSurfer
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class versiyon
    {
        public int ID { get; set; }

        /// <summary>
        /// Nullable, like aktiflik, so a missing value reads as null rather than 0 or false.
        /// </summary>
        public int? ver { get; set; }

        public bool? aktiflik { get; set; }

        public string url { get; set; }
    }
}
