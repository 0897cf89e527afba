namespace Decryption
{
    internal interface IDecryptor
    {
        byte[] Decrypt(byte[] encryptedData);
    }
}
