namespace GUq7D7Y6TiqmeIrDCJE
{
    internal interface IDecryptor
    {
        byte[] Decrypt(byte[] encryptedData);
    }
}
