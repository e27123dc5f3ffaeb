// Stand-in for the loyalty web API that the app's Core calls (melleTixApi and findastoreapi),
// which cannot be had here. It serves every path that NetworkDataProvider calls, from a data file:
// data.json beside it, or the file given with --data. It records the devices that register and
// the messages sent to it, and prints them. Start it on this machine only:
//   dotnet run --project stubs/LoyaltyApi -- --urls http://127.0.0.1:5080 [--data my-data.json]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

LoyaltyApi.Build(args).Run();

public static class LoyaltyApi
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        var dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
        var data = JsonSerializer.Deserialize<LoyaltyData>(File.ReadAllText(dataFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        builder.Services.AddSingleton(data);
        var app = builder.Build();

        // The app sends the notifications path with a leading slash after the base address.
        app.Use((context, next) =>
        {
            if (context.Request.Path.Value.StartsWith("//"))
                context.Request.Path = context.Request.Path.Value.Substring(1);
            return next(context);
        });
        app.UseRouting();

        app.MapGet("melleTixApi/api/HandShake/GenerateUniqueId", () =>
        {
            var id = Guid.NewGuid().ToString();
            data.IssuedIds.Enqueue(id);
            return new { UniqueID = id };
        });
        app.MapPost("melleTixApi/api/HandShake/InitiateHandShaking", (JsonObject device) =>
        {
            data.Devices.Enqueue(device);
            Console.WriteLine("[loyalty-api] device registered: " + device.ToJsonString());
            return Results.Json("Handshake complete");
        });
        app.MapGet("melleTixApi/api/Coupon/GetCouponDetails", (string date, int offset, int count) =>
        {
            var day = DateTime.Parse(date, CultureInfo.InvariantCulture).Date;
            return Page(data.Coupons.Where(coupon => Date(coupon, "couponStartDate").Date <= day && Date(coupon, "couponExpiryDate").Date >= day), offset, count);
        });
        app.MapGet("melleTixApi/api/Coupon/GetWalletCouponDetails", (string date) =>
        {
            if (string.IsNullOrEmpty(date))
                return data.Coupons;
            var after = DateTime.SpecifyKind(ParseDate(date), DateTimeKind.Utc);
            return data.Coupons.Where(coupon => Date(coupon, "publishedDate").ToUniversalTime() > after).ToList();
        });
        app.MapGet("melleTixApi/api/Coupon/GetWeeklyDeals", (int offset, int count) => Page(data.WeeklyDeals, offset, count));
        app.MapGet("melleTixApi/api/Coupon/GetSeasonalDeals", (int offset, int count) => Page(data.SeasonalDeals, offset, count));
        app.MapGet("melleTixApi/api/Notification/GetPushNotifications", (string date) =>
        {
            var day = DateTime.Parse(date, CultureInfo.InvariantCulture).Date;
            return data.Notifications.Where(notification => Date(notification, "startDate").Date <= day && Date(notification, "calcExpiryDate").Date >= day).ToList();
        });
        app.MapGet("melleTixApi/api/Home/GetResources", () => new { data.SeasonalSavings });
        app.MapGet("melleTixApi/ContactUs/GetContactUsDetails", () => data.ContactUs);
        app.MapPost("melleTixApi/ContactUs/SendContactUsMessage", (JsonObject message) =>
        {
            data.Messages.Enqueue(message);
            Console.WriteLine("[loyalty-api] message received: " + message.ToJsonString());
            return Results.Json("Message received");
        });
        app.MapGet("melleTixApi/api/Store/GetStoreLocation", () => data.Stores.Select(store => store.AsContactStore()));
        app.MapGet("findastoreapi/stores/nearbi", (double lat, double lng) => Nearest(data.Stores, lat, lng));
        app.MapGet("findastoreapi/stor-locator", (double? lat, double? lng, double? north, double? south, double? east, double? west, double? mapCenterLat, double? mapCenterLong) =>
        {
            if (north == null || south == null || east == null || west == null)
                return lat == null || lng == null ? Results.BadRequest() : Results.Ok(Nearest(data.Stores, lat.Value, lng.Value));
            var inView = data.Stores.Where(store => store.Latitude <= north && store.Latitude >= south && store.Longitude <= east && store.Longitude >= west);
            return Results.Ok(Nearest(inView, mapCenterLat ?? (north.Value + south.Value) / 2, mapCenterLong ?? (east.Value + west.Value) / 2));
        });
        app.MapGet("findastoreapi/store-attributes-list", () => data.Stores.Select(store => store.AsStores()));
        return app;
    }

    static List<JsonObject> Page(IEnumerable<JsonObject> items, int offset, int count) => items.Skip(offset).Take(count).ToList();

    static DateTime Date(JsonObject item, string name) => item[name].GetValue<DateTime>();

    static DateTime ParseDate(string text) =>
        DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date) ? date : DateTime.Parse(text, CultureInfo.InvariantCulture);

    static IEnumerable<object> Nearest(IEnumerable<Store> stores, double latitude, double longitude) =>
        stores.OrderBy(store => store.KilometersTo(latitude, longitude)).Select(store => store.AsStores()).ToList();
}

/// <summary>
/// The data file, and what the server records while it runs.
/// </summary>
public sealed class LoyaltyData
{
    public string SeasonalSavings { get; set; }
    public JsonObject ContactUs { get; set; }
    public List<Store> Stores { get; set; } = new List<Store>();
    public List<JsonObject> Coupons { get; set; } = new List<JsonObject>();
    public List<JsonObject> WeeklyDeals { get; set; } = new List<JsonObject>();
    public List<JsonObject> SeasonalDeals { get; set; } = new List<JsonObject>();
    public List<JsonObject> Notifications { get; set; } = new List<JsonObject>();

    public ConcurrentQueue<string> IssuedIds { get; } = new ConcurrentQueue<string>();
    public ConcurrentQueue<JsonObject> Devices { get; } = new ConcurrentQueue<JsonObject>();
    public ConcurrentQueue<JsonObject> Messages { get; } = new ConcurrentQueue<JsonObject>();
}

/// <summary>
/// One store of the data file, served in the two shapes the app reads.
/// </summary>
public sealed class Store
{
    public long StoreId { get; set; }
    public string StoreName { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public string County { get; set; }
    public string State { get; set; }
    public string Zip { get; set; }
    public string Phone { get; set; }
    public string Image { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public string Hours { get; set; }
    public string Attributes { get; set; }
    public string BannerImage { get; set; }

    public object AsContactStore() => new
    {
        storeId = StoreId,
        storeName = StoreName,
        address = Address,
        city = City,
        county = County,
        state = State,
        zip = Zip,
        phone = Phone,
        image = Image,
        latitude = Latitude.ToString(CultureInfo.InvariantCulture),
        longitude = Longitude.ToString(CultureInfo.InvariantCulture)
    };

    public object AsStores() => new
    {
        num = StoreId,
        name = StoreName,
        lat = Latitude,
        lng = Longitude,
        field_address = $"{Address}, {City}, {State} {Zip}",
        field_store_banner_image = BannerImage,
        field_media_image = Image,
        field_store_attributes = Attributes,
        field_store_hours = Hours
    };

    /// <summary>
    /// Great-circle distance on a sphere of radius 6371 km.
    /// </summary>
    public double KilometersTo(double latitude, double longitude)
    {
        double Radians(double degrees) => degrees * Math.PI / 180;
        var a = Math.Pow(Math.Sin(Radians(latitude - Latitude) / 2), 2)
            + Math.Cos(Radians(Latitude)) * Math.Cos(Radians(latitude)) * Math.Pow(Math.Sin(Radians(longitude - Longitude) / 2), 2);
        return 2 * 6371 * Math.Asin(Math.Sqrt(a));
    }
}
