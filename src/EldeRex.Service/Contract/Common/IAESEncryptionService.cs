/*
 * Contract for turning plain text into cipher text and back, as strings.
 */
namespace EldeRex.Service.Contract.Common;

public interface IAESEncryptionService
{
    string Encrypt(string plainText);
    string Decrypt(string cipherText);
}
