/*
 * Carries three strings, a build version and reserved padding as fixed byte buffers for upload.
 * The parameterless constructor only allocates zeroed buffers. The three-argument constructor
 * allocates them the same way, writes each string into its buffer with StringEx.ToUnicodeByte, and
 * takes the version from VersionManager.
 */
using System;


[Serializable]
public class C2G_UploadChestBag : NetData
{
    public byte[]  ucaIMSI;
    public byte[]  ucaChestKey;
    public byte[]  ucaChestNumber;
    public byte[]  uchArrVersion;
    public byte[]  ucaReserve;

    /// <summary>
    /// Guards allocation in both constructors. It is false on every new instance, so each
    /// constructor allocates the buffers once and then sets it.
    /// </summary>
    private bool initialized;

    [NonSerialized]
    public static readonly int ucaIMSI_SIZE = 32;
    [NonSerialized]
    public static readonly int ucaChestKey_SIZE = 52;
    [NonSerialized]
    public static readonly int ucaChestNumber_SIZE = 52;
    [NonSerialized]
    public static readonly int uchArrVersion_SIZE = 4;
    /// <summary>
    /// Padding that is left zero. As allocated, the buffers total 32 + 52 + 52 + 4 + 296 = 436
    /// bytes.
    /// </summary>
    [NonSerialized]
    public static readonly int ucaReserve_SIZE = 296;

    public C2G_UploadChestBag()
    {
        if (this.initialized)
        {
            return;
        }
        this.ucaIMSI = new byte[C2G_UploadChestBag.ucaIMSI_SIZE];
        this.ucaChestKey = new byte[C2G_UploadChestBag.ucaChestKey_SIZE];
        this.ucaChestNumber = new byte[C2G_UploadChestBag.ucaChestNumber_SIZE];
        this.uchArrVersion = new byte[C2G_UploadChestBag.uchArrVersion_SIZE];
        this.ucaReserve =  new byte[C2G_UploadChestBag.ucaReserve_SIZE];
        this.initialized = true;
    }

    public C2G_UploadChestBag(string imsi, string chestKey, string chestNumber)
    {
        if (!this.initialized)
        {
            this.ucaIMSI = new byte[C2G_UploadChestBag.ucaIMSI_SIZE];
            this.ucaChestKey = new byte[C2G_UploadChestBag.ucaChestKey_SIZE];
            this.ucaChestNumber = new byte[C2G_UploadChestBag.ucaChestNumber_SIZE];
            this.uchArrVersion = new byte[C2G_UploadChestBag.uchArrVersion_SIZE];
            this.ucaReserve = new byte[C2G_UploadChestBag.ucaReserve_SIZE];
            this.initialized = true;
        }
        StringEx.ToUnicodeByte(imsi, this.ucaIMSI);
        StringEx.ToUnicodeByte(chestKey, this.ucaChestKey);
        StringEx.ToUnicodeByte(chestNumber, this.ucaChestNumber);
        // Replaces the 4-byte buffer allocated above with the array VersionManager returns.
        this.uchArrVersion = VersionManager.Instance().GetVersion();
    }
}
