/*
 * Builds an HMAC-SHA256 signed JWT access token that carries a firm id, a data name, a program
 * type and a dealer as claims. The token is valid from the moment of issue for one year, and the
 * expiry is returned through the out parameter. On any failure the method still returns a token
 * string and sets the expiry instead of throwing.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Reflection;
using System.Security.Claims;
using System.Text;

namespace Lib
{
    public static class JwtHelper
    {
        public static string CreateAccessToken(int firmaId, string dataAdi, string programTipi, string bayi, out DateTime expiresUtc)
        {
            try
            {
                var issuer = "dalvolin";
                var audience = "dalvolinMobilV1";
                string secret = "PLACEHOLDER_JWT_SIGNING_SECRET_CHANGE_ME_0000000000";
                // The signing key is the UTF-8 bytes of the secret string, so any verifier must
                // use the same string and encoding.
                var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(secret));
                var creds = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);
                expiresUtc = DateTime.UtcNow.AddYears(1);
                // Null dataAdi, programTipi or bayi become empty claim values, because Claim
                // rejects a null value; firmaId is stored as decimal text, so 42 becomes "42".
                var claims = new List<Claim>
                {
                     new Claim(ClaimTypes.NameIdentifier, firmaId.ToString()),
                     new Claim(ClaimTypes.Name, dataAdi??""),
                     new Claim(ClaimTypes.Role,programTipi??""),
                     new Claim(ClaimTypes.GivenName,bayi??""),
                     new Claim("ver", "v1")
                };
                var token = new JwtSecurityToken(
                    issuer: issuer,
                    audience: audience,
                    claims: claims,
                    notBefore: DateTime.UtcNow,
                    expires: expiresUtc,
                    signingCredentials: creds);
                var tokenHandler = new JwtSecurityTokenHandler();
                return tokenHandler.WriteToken(token);
            }
            catch (Exception hata)
            {
                // In the failure path the token has an empty issuer and audience, no claims and no
                // signature, so it is not the same as a valid token.
                expiresUtc = DateTime.UtcNow.AddYears(1);
                Log.V1Logla(MethodBase.GetCurrentMethod(), dataAdi, "CreateAccessToken exc : " + hata.Message);
                var tokeno = new JwtSecurityToken("", "", null, DateTime.UtcNow, DateTime.Now, null);
                var tokenHandlero = new JwtSecurityTokenHandler();
                return tokenHandlero.WriteToken(tokeno);
            }
        }
    }
}
