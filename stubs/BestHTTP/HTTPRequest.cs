// Stand-in for the BestHTTP plug-in: a real HTTP request with System.Net.Http, sent when Send is called. The callback
// gets the response, or null when the request fails.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly Uri uri;
        readonly HTTPMethods method;
        readonly OnRequestFinishedDelegate callback;
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods method, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.method = method;
            this.callback = callback;
        }

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        /// <summary>Sends the request, posting the fields as a form, and hands the callback its outcome.</summary>
        public HTTPRequest Send()
        {
            HTTPResponse response = null;
            try
            {
                var message = new HttpRequestMessage(method == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, uri);
                if (method == HTTPMethods.Post)
                {
                    message.Content = new FormUrlEncodedContent(fields);
                }
                using var reply = client.Send(message);
                response = new HTTPResponse(reply.Content.ReadAsByteArrayAsync().Result);
            }
            catch (Exception e)
            {
                Debug.LogError("Request to " + uri + " failed: " + e.Message);
            }
            callback(this, response);
            return this;
        }
    }

    public class HTTPResponse
    {
        readonly byte[] Data;

        public HTTPResponse(byte[] data) => Data = data;

        public string DataAsText => Encoding.UTF8.GetString(Data);

        /// <summary>A texture of the PNG image's own width and height, read from its header; null for other data.</summary>
        public Texture2D DataAsTexture2D
        {
            get
            {
                if (Data.Length < 24 || Encoding.ASCII.GetString(Data, 1, 3) != "PNG")
                {
                    return null;
                }
                return new Texture2D(BigEndian(16), BigEndian(20));
            }
        }

        int BigEndian(int at) => Data[at] << 24 | Data[at + 1] << 16 | Data[at + 2] << 8 | Data[at + 3];
    }
}
