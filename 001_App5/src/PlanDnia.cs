/*
 * Renders a day plan as one HTML page inside a WebView. Each hour group becomes a grey header and
 * each of its events a card. StartHtml, GetGroup, GetCard and EndHtml are concatenated in that
 * order, so the tags they open and close must match up. All event text is HTML-encoded before
 * insertion. A null plan shows a plain label instead.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;


using Cards;
using App5.Modele;

namespace App5
{
    public class PlanDnia : ContentPage
    {
        public Plan p;

        private ListView l;

        public PlanDnia(Plan p)
        {

            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);
            this.p = p;
            // The null-conditional lets a null plan still construct the page, and pokaz then shows
            // the fallback label.
            Title = p?.date;
            pokaz(p);
        }


        /// <summary>
        /// Rebuilds the whole page content on every call and replaces the stored plan with p1.
        /// </summary>
        public void pokaz(Plan p1)
        {
            p = p1;

            if (p != null)
            {
                string s = StartHtml();
                // Hours and events are emitted in array order, so any sorting has to happen before
                // the plan reaches this page.
                foreach(var h in p.hours){

                    s += GetGroup(h.time_start);
                    foreach (var e in h.events)
                    {
                        // GetCard reads only the event held in the card's e field.
                        s += GetCard(new CardHarmonogram(this, e));
                    }
                }

                s += EndHtml();

                var widok = new HtmlWebViewSource();
                widok.Html = s;

                var webView = new WebView
                {
                    Source = widok,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                };

                // The WebView is wrapped in a ContentView, replacing any previous content.
                Content = new ContentView {  Content = webView };

                var adapter = new CardAdapterHarmonogram(this);
            }
            else {
                // Shown when no plan is available, in place of the web view.
                Content = new StackLayout { Children = { new Label { Text = "Nie można pobrać danych" }}};
            }

        }

        /// <summary>
        /// Opens the html, style and body elements. The result is only valid once EndHtml is
        /// appended.
        /// </summary>
        public string StartHtml()
        {
            return @"<html>
            
            <style>
            
            body {
                margin: 0;
                font-family: Helvetica;
            }
            
            div.group {
                padding: 5;
                background-color: #e8e8e8;
                font-weight: bold;
                color: gray;
            }
            
            div.item{
                margin: 0 5 10 5;
                front-size: small;
                color: gray;
            }            
            
            div.title {
                padding: 10 5;
                color: 126374;
                font-size: large;
            }
            
            .inline {
                width:50%; 
                display:inline-block;
            }
            
            img {
                width: 15px;
                height: 15px;
            }
            
            </style>
            
            <body>";
        }

        public string EndHtml()
        {
            return "</body></html>";
        }

        public string GetGroup(string title)
        {
            // Encoding keeps characters such as < or & in a time label as text rather than markup.
            return string.Format("<div class=\"group\">{0}</div>", WebUtility.HtmlEncode(title));
        }

        public string GetCard(CardHarmonogram card)
        {
            string string1 = string.Format("<div class=\"title\">{0}</div>", WebUtility.HtmlEncode(card.e.topic));

            // The trainer line is skipped for null or whitespace-only values. For example, "  "
            // trims to length 0 and is omitted.
            if (card.e.trainer != null && card.e.trainer.Trim().Length > 0)
            {
                string1 += string.Format("<div class=\"item\"><img src=\"icon_prowadzacy.png\"><span style=\"margin: 0 5\">{0}</span></div>", WebUtility.HtmlEncode(card.e.trainer));
            }

            // This opens an item div that stays open until the end of the next line, where the
            // duration column closes it.
            string1 += string.Format("<div class=\"item\"><div style=\"width: 50%; float: left;\"><img src=\"icon_miejsce.png\"><span style=\"margin: 0 5\">{0}</span></div>", WebUtility.HtmlEncode(card.e.room));

            // The room and duration columns float at 50% width each, so they sit side by side on
            // one row.
            string1 += string.Format("<div style=\"width: 50%; float: right;\"><img src=\"icon_czas_trwania.png\"><span style=\"margin: 0 5\">{0}</span></div></div>", WebUtility.HtmlEncode(card.e.time_duration));

            // clear: both ends the floats so the separator line falls below both columns and the
            // next card starts on a new row.
            string1 += @"<div style=""clear: both;""></div><div style=""height: 1px; background-color: #e8e8e8; margin: 10 0 0 0;""></div>";

            return string1;
        }

    }
}
