/*
 * Row of the kullanici table that login matches by name and password.
 */
namespace OtomatikSurfer
{
    public class kullanici
    {
        public int ID { get; set; }

        public string kullaniciadi { get; set; }

        public string sifre { get; set; }
    }
}
