// Replacement for SeleniumExtras.WaitHelpers (DotNetSeleniumExtras, not served here):
// the two conditions Yardimci waits on.
using System;
using OpenQA.Selenium;

namespace SeleniumExtras.WaitHelpers
{
    public static class ExpectedConditions
    {
        public static Func<IWebDriver, IWebElement> ElementIsVisible(By locator)
        {
            return driver =>
            {
                try
                {
                    var element = driver.FindElement(locator);
                    return element.Displayed ? element : null;
                }
                catch (StaleElementReferenceException)
                {
                    return null;
                }
            };
        }

        public static Func<IWebDriver, IWebElement> ElementToBeClickable(By locator)
        {
            return driver =>
            {
                var element = ElementIsVisible(locator)(driver);
                // Unlike SeleniumExtras, which returns null when Enabled throws
                // StaleElementReferenceException, this stub lets that exception reach the wait.
                return element != null && element.Enabled ? element : null;
            };
        }
    }
}
