/*
 * Abstracts Firebase calls. Phone verification reports its result through success and failure
 * callbacks. Profile deletion, profile writes, token retrieval and SMS-code credential exchange
 * return tasks. Login state and logout are synchronous.
 */
using ESelf.Exceptions;
using ESelf.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ESelf.Services
{
    public interface IFirebaseClient
    {
        void RequestVerifyPhoneNumber(
            string phoneNumber,
            Action<string> succes,
            Action<Exception> fail);

        void Logout();

        bool UserLoggedIn();

        UserCredentials GetUserProfile();

        Task DeleteProfile();

        Task WriteUserProfile(string fullName, string email);

        Task<string> GetToken();

        Task<string> GetUserCredentials(string smsCode);
    }
}
