/*
 * AutoMapper member resolver that turns an encrypted string member into its plaintext through
 * IAESEncryptionService.
 */
using AutoMapper;
using EldeRex.Service.Contract.Common;

namespace EldeRex.Infrastructure.Mapping.Resolvers
{
    public sealed class DecryptStringMemberResolver<TSource, TDest>
        : IMemberValueResolver<TSource, TDest, string, string>
    {
        private readonly IAESEncryptionService _crypto;
        public DecryptStringMemberResolver(IAESEncryptionService crypto)
            => _crypto = crypto;

        public string Resolve(
            TSource src,
            TDest dest,
            string encValue,
            string destMember,
            ResolutionContext ctx)
        {
            // Null, empty or whitespace-only input maps to null without calling Decrypt; any other
            // value is decrypted and the result returned unchanged.
            return string.IsNullOrWhiteSpace(encValue)
                   ? null
                   : _crypto.Decrypt(encValue);
        }
    }
}
