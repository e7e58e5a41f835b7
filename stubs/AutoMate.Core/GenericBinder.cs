// Stand-in for the AutoMate framework: the base of an activity's binder, which loads a step into the designer's
// fields and saves them back, passwords encrypted with the passphrase of the step's action.
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using AutoMate.Core.Interfaces;

namespace AutoMate.Core.ActivityFramework;

public abstract class GenericBinder : INotifyPropertyChanged
{
    const int SaltSize = 16, NonceSize = 12, TagSize = 16, HeaderSize = SaltSize + NonceSize + TagSize;

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    public virtual void Load(AmlParam p, IContext context) { }

    public virtual void Save(AmlParam p, IContext context) { }

    protected static string GetString(string name, string value) => value ?? string.Empty;

    protected static int GetInt(string name, string value) => int.Parse(value);

    /// <summary>The plain password; a value that was never encrypted (an old step) is taken as it is.</summary>
    protected string LoadPasswordField(AmlParam p, string value, IContext context)
    {
        var data = new byte[value.Length];
        if (!Convert.TryFromBase64String(value, data, out var length) || length < HeaderSize)
            return value;
        var plain = new byte[length - HeaderSize];
        try
        {
            using var aes = new AesGcm(Key(context, data[..SaltSize]), TagSize);
            aes.Decrypt(data[SaltSize..(SaltSize + NonceSize)], data[HeaderSize..length], data[(SaltSize + NonceSize)..HeaderSize], plain);
        }
        catch (CryptographicException)
        {
            return value;
        }
        return Encoding.UTF8.GetString(plain);
    }

    protected void SetPasswordField(AmlParam p, string value, string name, IContext context)
    {
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        var nonce = RandomNumberGenerator.GetBytes(NonceSize);
        var plain = Encoding.UTF8.GetBytes(value);
        var cipher = new byte[plain.Length];
        var tag = new byte[TagSize];
        using (var aes = new AesGcm(Key(context, salt), TagSize))
            aes.Encrypt(nonce, plain, cipher, tag);
        p.Set(name, Convert.ToBase64String([.. salt, .. nonce, .. tag, .. cipher]));
    }

    static byte[] Key(IContext context, byte[] salt) =>
        Rfc2898DeriveBytes.Pbkdf2(context.CryptPassphrase ?? string.Empty, salt, 100_000, HashAlgorithmName.SHA256, 32);
}
