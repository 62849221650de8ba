namespace NetsisEntegrasyon.DataLayer
{
    using System.Collections;

    /// <summary>
    /// SetData'nın fonksiyon adı - tablo numarası eşlemesi; ilk çağrıda doldurulur.
    /// </summary>
    public class Tablolar
    {
        public static Hashtable InstanceSetData = null;
    }
}
