/*
 * AutoMapper member resolver that decrypts an encrypted string member through
 * IAESEncryptionService and parses the plaintext into an int, giving 0 for blank input or
 * non-numeric plaintext.
 */
using AutoMapper;
using EldeRex.Service.Contract.Common;

namespace EldeRex.Infrastructure.Mapping.Resolvers
{
    public sealed class DecryptIntMemberResolver<TSource, TDest>
        : IMemberValueResolver<TSource, TDest, string, int>
    {
        private readonly IAESEncryptionService _crypto;
        public DecryptIntMemberResolver(IAESEncryptionService crypto)
            => _crypto = crypto;

        public int Resolve(
            TSource src,
            TDest dest,
            string encValue,
            int destMember,
            ResolutionContext ctx)
        {
            if (string.IsNullOrWhiteSpace(encValue))
                return 0;

            var plain = _crypto.Decrypt(encValue);
            // For example, decrypted "42" gives 42, while "4.2" or "abc" gives 0, so a 0 result
            // looks the same whether the value was missing or really zero.
            return int.TryParse(plain, out var number) ? number : 0;
        }
    }
}
