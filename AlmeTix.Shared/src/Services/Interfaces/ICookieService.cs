/*
 * Declares adding a Cookie for a URL and deleting a cookie by name.
 */
using System;
using System.Net;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface ICookieService
    {
        void AddCookie(Uri url, Cookie cookie);

        void DeleteCookie(Uri url, string cookieName);
    }
}
