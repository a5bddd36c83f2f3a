/*
 * Each helper is stateless. Encry_MD5 and Encry_RSA hash or encrypt the UTF-8 bytes of their
 * input, and Decrypto only undoes Base64, with no key involved.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 加密工具：登录表单的 data 用服务器公钥 RSA 加密（PKCS#1 v1.5，按 117 字节分段，结果 Base64），
/// sign 为 MD5(time + data) 的小写十六进制；热更配置文件（TYDBYEN*）为 Base64 的 UTF-8 文本。
/// </summary>
public class SecurityUtils : Singleton<SecurityUtils>
{
    // 登录服公钥
    private const string PUBLIC_KEY = "<RSAKeyValue><Modulus>miWM0oRKYvXYRZGrEnugTbaWl7s/34S/g8Kh5ik1EQeg4Dmn+i587pzzTAj6r1DYx3F2AoJvUB/H7+n7lpiDHvK5hgLwD8O0m8CdBre8uZUywVdpYYCpxvBFgPEnr9DkKlKJwkkPhsOTodT106ym4DwNFjboFPsdt5zcwjro/68=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    /// <summary>
    /// PKCS#1 v1.5 padding takes 11 bytes, so 117 is the largest chunk a 128-byte modulus accepts.
    /// </summary>
    private const int RSA_BLOCK = 117;

    public string Encry_MD5(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                // Two lowercase hex digits per byte give a 32-character string from MD5's 16
                // bytes.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public string Encry_RSA(string str)
    {
        byte[] data = Encoding.UTF8.GetBytes(str);
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(PUBLIC_KEY);
            MemoryStream result = new MemoryStream();
            // Example: 250 bytes split into 117, 117 and 16, producing three ciphertext blocks
            // joined in order. An empty input produces no block and an empty string.
            for (int offset = 0; offset < data.Length; offset += RSA_BLOCK)
            {
                byte[] block = new byte[Math.Min(RSA_BLOCK, data.Length - offset)];
                Array.Copy(data, offset, block, 0, block.Length);
                // false selects PKCS#1 v1.5 padding, which is random, so the same input encrypts
                // differently on each call.
                byte[] encrypted = rsa.Encrypt(block, false);
                result.Write(encrypted, 0, encrypted.Length);
            }
            return Convert.ToBase64String(result.ToArray());
        }
    }

    public string Decrypto(string str)
    {
        // Surrounding whitespace is trimmed first; input that is not Base64 throws
        // FormatException.
        return Encoding.UTF8.GetString(Convert.FromBase64String(str.Trim()));
    }
}
