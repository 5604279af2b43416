// Stand-in for the Facebook SDK's FacebookClient (a sign-in service, not rebuilt): no network. It keeps
// in memory who each token that the login stand-in gave belongs to, and prints and keeps each post.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;

namespace Facebook
{
    public class FacebookClient
    {
        // token -> user id, name
        static readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>();

        readonly string accessToken;

        public FacebookClient(string accessToken)
        {
            this.accessToken = accessToken;
        }

        internal static string SignIn(string name, out string userId)
        {
            lock (users)
            {
                string token = Guid.NewGuid().ToString("N");
                userId = (users.Count + 1).ToString();
                users[token] = new[] { userId, name };
                return token;
            }
        }

        string[] User()
        {
            string[] user;
            lock (users)
                users.TryGetValue(accessToken ?? "", out user);
            return user;
        }

        /// <summary>"me": the token's user, with id and name.</summary>
        public Task<object> GetTaskAsync(string path)
        {
            var user = User();
            if (user == null || path != "me")
                return Task.FromException<object>(new InvalidOperationException("unknown token or path " + path));
            return Task.FromResult<object>(new Dictionary<string, object> { { "id", user[0] }, { "name", user[1] } });
        }

        /// <summary>"me/feed": posts the message of parameters and answers the post's new id.</summary>
        public Task<object> PostTaskAsync(string path, object parameters)
        {
            var user = User();
            if (user == null || path != "me/feed")
                return Task.FromException<object>(new InvalidOperationException("unknown token or path " + path));
            var message = parameters.GetType().GetProperty("message").GetValue(parameters);
            Host.Current.Print("Facebook post by " + user[1] + ": " + message);
            return Task.FromResult<object>(new Dictionary<string, object> { { "id", user[0] + "_" + Guid.NewGuid().ToString("N") } });
        }
    }
}
