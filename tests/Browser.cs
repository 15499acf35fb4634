using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace EAD_project_4.Tests
{
    /// <summary>
    /// A browser on the site that test.sh started (SITE_URL): it keeps its cookies and posts the
    /// forms that the views render, with the anti-forgery token taken from the page.
    /// </summary>
    public class Browser
    {
        public static readonly byte[] Picture = { 137, 80, 78, 71, 1, 2, 3 };

        /// <summary>The extension of the file name that Post gives the image.</summary>
        public string ImageType = ".png";

        private readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080")
        };

        public static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static Browser Admin()
        {
            var admin = new Browser();
            admin.Login("admin", "admin");
            return admin;
        }

        public HttpResponseMessage Send(string path)
        {
            return http.GetAsync(path).Result;
        }

        public string Get(string path)
        {
            return Send(path).Content.ReadAsStringAsync().Result;
        }

        public byte[] GetBytes(string path)
        {
            return Send(path).Content.ReadAsByteArrayAsync().Result;
        }

        public string Login(string name, string password)
        {
            return Post("/Admin/login", "/Admin/adminLogin", null, "Name", name, "Password", password);
        }

        /// <summary>Opens the form's page, then posts the fields (name, value, ...) to its action.</summary>
        public string Post(string page, string action, byte[] image, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            var token = Regex.Match(Get(page), "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)");
            if (token.Success)
                pairs.Add(new KeyValuePair<string, string>("__RequestVerificationToken", token.Groups[1].Value));
            for (int i = 0; i < fields.Length; i += 2)
                pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            HttpContent content = new FormUrlEncodedContent(pairs);
            if (image != null)
            {
                var multipart = new MultipartFormDataContent();
                foreach (var pair in pairs)
                    multipart.Add(new StringContent(pair.Value), pair.Key);
                multipart.Add(new ByteArrayContent(image), "image", Unique("picture") + ImageType);
                content = multipart;
            }
            return http.PostAsync(action, content).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Adds a recipe through the admin's add form and returns its Id, read from searchShow.</summary>
        public string AddRecipe(string name, string category, string ingredients = "rice")
        {
            Post("/Admin/add", "/Admin/addRec", Picture, "Name", name, "Category", category, "Ingredients", ingredients, "Recipe1", "Cook " + name);
            return Regex.Match(Get("/User/searchShow?sender=" + category), "\"Id\":(\\d+),\"Name\":\"" + name + "\"").Groups[1].Value;
        }
    }
}
