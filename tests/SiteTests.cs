/*
 * Runs end-to-end xUnit checks against the running site through Browser: one class for what a
 * visitor sees, one for admin actions, and one for the rules on sessions and bad input. xUnit
 * builds a new class instance for every test, so each test gets its own freshly logged-in admin
 * and cookie-less visitor. The site's stored data is shared across tests, so each test names its
 * recipes and admins with Browser.Unique and looks only for those names. Recipe Ids come back
 * through AddRecipe, which reads them from searchShow's JSON.
 */
using System.Net;
using Xunit;

namespace EAD_project_4.Tests
{
    public class VisitorTests
    {
        /// <summary>
        /// Logging in from the field initialiser gives the test an admin session cookie before its
        /// body runs.
        /// </summary>
        private readonly Browser admin = Browser.Admin();
        private readonly Browser visitor = new Browser();

        [Fact]
        public void HomePageLinksTheSite()
        {
            // Later tests use this menu link as the sign that a response is the home page.
            Assert.Contains("<a href=\"/User/menu\">", visitor.Get("/"));
        }

        [Fact]
        public void GetMenuListsOnlyThatCategory()
        {
            string thai = Browser.Unique("Curry"), drink = Browser.Unique("Lassi");
            admin.AddRecipe(thai, "Thai");
            admin.AddRecipe(drink, "Drinks");
            // The test holds GetMenu's number 4 to mean Thai; the Drinks recipe added just before
            // must not appear in that list.
            string page = visitor.Get("/User/GetMenu/4");
            Assert.Contains(thai, page);
            Assert.DoesNotContain(drink, page);
        }

        [Fact]
        public void RecipePageShowsTheRecipe()
        {
            string name = Browser.Unique("Pulao");
            // The ingredients text is expected back as its own paragraph on the recipe page.
            string page = visitor.Get("/User/getRecipe/" + admin.AddRecipe(name, "Indian", "peas"));
            Assert.Contains("<h1>" + name + "</h1>", page);
            Assert.Contains("<p>peas</p>", page);
        }

        [Fact]
        public void SearchByNameOpensTheRecipe()
        {
            string name = Browser.Unique("Noodles");
            admin.AddRecipe(name, "Chinese");
            // A search for the exact name answers with the recipe page itself, checked by its
            // heading.
            Assert.Contains("<h1>" + name + "</h1>", visitor.Post("/User/search", "/User/SearchRec", null, "Name", name));
        }

        [Fact]
        public void SearchShowAnswersTheCategoryAsJson()
        {
            string name = Browser.Unique("Pasta");
            string id = admin.AddRecipe(name, "Italian");
            // The expected text pins the JSON property order Id, Name, Category, which AddRecipe's
            // regex also depends on.
            Assert.Contains("{\"Id\":" + id + ",\"Name\":\"" + name + "\",\"Category\":\"Italian\"", visitor.Get("/User/searchShow?sender=Italian"));
        }

        [Fact]
        public void SuggestionIsListedForTheAdmins()
        {
            string message = Browser.Unique("More soups ");
            // A suggestion post answers with the home page, and the entry then appears in the
            // admin list as name (email): message.
            Assert.Contains("<a href=\"/User/menu\">", visitor.Post("/User/contact", "/User/suggest", null, "Name", "Ann", "Email", "ann@example.org", "Message", message));
            Assert.Contains("Ann (ann@example.org): " + message, admin.Get("/Admin/viewSuggestions"));
        }
    }

    public class AdminTests
    {
        private readonly Browser admin = Browser.Admin();

        [Fact]
        public void LoginOpensTheAdminPages()
        {
            // A fresh Browser logs in, so the login response itself must carry the logout link;
            // the existing session must then reach the add page with 200 rather than a redirect.
            Assert.Contains("<a href=\"/Admin/logout\">", new Browser().Login("admin", "admin"));
            Assert.Equal(HttpStatusCode.OK, admin.Send("/Admin/add").StatusCode);
        }

        [Fact]
        public void AddedAdminCanLogIn()
        {
            string name = Browser.Unique("cook");
            admin.Post("/Admin/addAdmin", "/Admin/adminAdd", null, "Name", name, "Password", "secret");
            Assert.Contains("/Admin/logout", new Browser().Login(name, "secret"));
        }

        [Fact]
        public void CreatedAdminCanLogIn()
        {
            string name = Browser.Unique("chef");
            // The Create form page and its post action share one URL.
            admin.Post("/Admin/Create", "/Admin/Create", null, "Name", name, "Password", "secret");
            Assert.Contains("/Admin/logout", new Browser().Login(name, "secret"));
        }

        [Fact]
        public void CheckUserNameAnswersTrueForAFreeName()
        {
            // CheckUserName answers the literal text true when no admin has the name.
            Assert.Equal("true", admin.Get("/Admin/CheckUserName?UserName=" + Browser.Unique("free")));
        }

        [Fact]
        public void AddedRecipeShowsItsImage()
        {
            string page = admin.Get("/Admin/getRecipe/" + admin.AddRecipe(Browser.Unique("Karahi"), "Pakistani"));
            // The img src taken from the recipe page is fetched, and it must give back exactly the
            // bytes AddRecipe uploaded.
            string image = System.Text.RegularExpressions.Regex.Match(page, "<img src=\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal(Browser.Picture, admin.GetBytes(image));
        }

        [Fact]
        public void UpdateChangesNameTextAndImage()
        {
            string name = Browser.Unique("Laksa"), id = admin.AddRecipe(name, "Singaporian");
            string before = admin.Get("/Admin/getRecipe/" + id);
            // A one-byte image replaces the uploaded picture, so the page from its first img tag
            // onward must change.
            admin.Post("/Admin/update", "/Admin/updateRec", new byte[] { 1 }, "Id", id, "Name", name + "New", "Category", "Singaporian", "Ingredients", "prawns", "Recipe1", "Simmer");
            string after = admin.Get("/Admin/getRecipe/" + id);
            Assert.Contains("<h1>" + name + "New</h1>", after);
            Assert.Contains("<p>prawns</p>", after);
            Assert.Contains("<p>Simmer</p>", after);
            // If either page lacks an img tag, IndexOf gives -1 and Substring throws, which fails
            // the test.
            Assert.NotEqual(before.Substring(before.IndexOf("<img")), after.Substring(after.IndexOf("<img")));
        }

        [Fact]
        public void DeleteRemovesTheRecipe()
        {
            string name = Browser.Unique("Jhalmuri");
            // The delete field is named id in lower case; the response must be an admin page, and
            // the recipe must then be gone from its category's JSON.
            Assert.Contains("/Admin/logout", admin.Post("/Admin/delete", "/Admin/deleteRec", null, "id", admin.AddRecipe(name, "Bengali")));
            Assert.DoesNotContain(name, admin.Get("/User/searchShow?sender=Bengali"));
        }

        [Fact]
        public void LogoutClosesTheAdminPages()
        {
            // Logging out ends only this instance's session; every other test has its own Browser.
            admin.Get("/Admin/logout");
            // Browser does not follow redirects, so the Location header can be compared with the
            // login path directly.
            Assert.Equal("/Admin/login", admin.Send("/Admin/adminStart").Headers.Location.OriginalString);
        }
    }

    public class RuleTests
    {
        private readonly Browser admin = Browser.Admin();
        private readonly Browser visitor = new Browser();

        [Fact]
        public void AdminPageWithoutSessionRedirectsToLogin()
        {
            var response = visitor.Send("/Admin/add");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Admin/login", response.Headers.Location.OriginalString);
        }

        [Fact]
        public void AdminPostsWithoutSessionChangeNothing()
        {
            string name = Browser.Unique("guest"), dish = Browser.Unique("Kheer"), id = admin.AddRecipe(dish, "Indian");
            // Each admin action is posted by the visitor with whatever anti-forgery token
            // /User/contact carries, since the admin form pages redirect a visitor.
            visitor.Post("/User/contact", "/Admin/adminAdd", null, "Name", name, "Password", "x");
            visitor.Post("/User/contact", "/Admin/Create", null, "Name", name + "2", "Password", "x");
            visitor.Post("/User/contact", "/Admin/addRec", Browser.Picture, "Name", name, "Category", "Indian", "Ingredients", "a", "Recipe1", "b");
            visitor.Post("/User/contact", "/Admin/updateRec", Browser.Picture, "Id", id, "Name", name, "Category", "Indian", "Ingredients", "a", "Recipe1", "b");
            visitor.Post("/User/contact", "/Admin/deleteRec", null, "id", id);
            // CheckUserName still answering true for both names shows that neither admin was
            // created.
            Assert.Equal("true", admin.Get("/Admin/CheckUserName?UserName=" + name));
            Assert.Equal("true", admin.Get("/Admin/CheckUserName?UserName=" + name + "2"));
            // The existing dish must survive the update and delete posts, and the posted name must
            // not appear as a new or renamed recipe.
            string menu = admin.Get("/User/searchShow?sender=Indian");
            Assert.Contains(dish, menu);
            Assert.DoesNotContain(name, menu);
            Assert.Equal(HttpStatusCode.Redirect, visitor.Send("/Admin/viewSuggestions").StatusCode);
        }

        [Fact]
        public void WrongPasswordShowsTheHomePage()
        {
            // A failed login answers with the home page, and adminStart still redirects
            // afterwards.
            Assert.Contains("<a href=\"/User/menu\">", visitor.Login("admin", "wrong"));
            Assert.Equal(HttpStatusCode.Redirect, visitor.Send("/Admin/adminStart").StatusCode);
        }

        [Fact]
        public void TakenNameIsNotAddedTwice()
        {
            string name = Browser.Unique("baker");
            admin.Post("/Admin/addAdmin", "/Admin/adminAdd", null, "Name", name, "Password", "first");
            admin.Post("/Admin/addAdmin", "/Admin/adminAdd", null, "Name", name, "Password", "second");
            // The second adminAdd with a taken name must be refused: the name stays taken and the
            // second password does not log in.
            Assert.Equal("false", admin.Get("/Admin/CheckUserName?UserName=" + name));
            Assert.DoesNotContain("/Admin/logout", visitor.Login(name, "second"));
        }

        [Fact]
        public void SearchWithNoMatchShowsTheHomePage()
        {
            // A search whose unique name matches nothing falls back to the home page.
            Assert.Contains("<a href=\"/User/menu\">", visitor.Post("/User/search", "/User/SearchRec", null, "Name", Browser.Unique("nothing")));
        }

        [Fact]
        public void GetMenuWithAnUnknownNumberShowsPakistaniRecipes()
        {
            string name = Browser.Unique("Nihari");
            admin.AddRecipe(name, "Pakistani");
            // For a number GetMenu does not recognise, the test expects the Pakistani list.
            Assert.Contains(name, visitor.Get("/User/GetMenu/99"));
        }

        [Fact]
        public void RecipeWithAnEmptyRequiredFieldIsNotAdded()
        {
            string name = Browser.Unique("Soup");
            // The empty Ingredients field fails validation, so searchShow has no entry and
            // AddRecipe's failed regex match yields the empty string.
            Assert.Equal("", admin.AddRecipe(name, "Thai", ""));
        }

        [Fact]
        public void FileThatIsNotAnImageIsRefused()
        {
            string name = Browser.Unique("Satay"), id = admin.AddRecipe(name, "Thai");
            // From here the uploads are named .txt while the bytes stay the same, so the extension
            // alone decides the refusal.
            admin.ImageType = ".txt";
            Assert.Equal("", admin.AddRecipe(name + "New", "Thai"));
            admin.Post("/Admin/update", "/Admin/updateRec", Browser.Picture, "Id", id, "Name", name + "New", "Category", "Thai", "Ingredients", "a", "Recipe1", "b");
            // The refused update must leave the recipe untouched, so its page still shows the
            // original name.
            Assert.Contains("<h1>" + name + "</h1>", admin.Get("/Admin/getRecipe/" + id));
        }

        [Fact]
        public void DeletingAnUnknownIdChangesNothing()
        {
            string name = Browser.Unique("Chai"), id = admin.AddRecipe(name, "Drinks");
            // Appending 0000 turns, for example, Id 12 into 120000, an Id assumed not to exist;
            // the real recipe must stay listed.
            admin.Post("/Admin/delete", "/Admin/deleteRec", null, "id", id + "0000");
            Assert.Contains(name, admin.Get("/User/searchShow?sender=Drinks"));
        }
    }
}
