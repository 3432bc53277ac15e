CREATE TABLE "CableTypes" (
    "CableTypeGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "CableTypeName" nvarchar(255) NOT NULL,
    "Description" nvarchar(2000),
    "Filename" nvarchar,
    "Favorite" int NOT NULL
);

CREATE TABLE "Cables" (
    "CableGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "ProductName" nvarchar(255) NOT NULL,
    "ElNo" nvarchar(255),
    "NsCode" nvarchar(255),
    "Favorite" int NOT NULL,
    "CableTypeGuid" uniqueidentifier NOT NULL REFERENCES "CableTypes" ("CableTypeGuid") ON DELETE CASCADE
);

CREATE TABLE "AttributeTypes" (
    "AttributeTypeGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "Name" nvarchar(255) NOT NULL,
    "ShortName" nvarchar(255) NOT NULL,
    "Description" nvarchar(2000),
    "X" bit,
    "Y" bit,
    "Z" bit,
    "Discriminator" nvarchar(128) NOT NULL
);

CREATE TABLE "FeatureTypes" (
    "FeatureTypeGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "Name" nvarchar,
    "Description" nvarchar,
    "InheritanceJSonValue" nvarchar,
    "Discriminator" nvarchar(128) NOT NULL
);

CREATE TABLE "Layers" (
    "LayerGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "Name" nvarchar(255) NOT NULL,
    "Description" nvarchar(2000),
    "ParentLayerGuid" uniqueidentifier REFERENCES "Layers" ("LayerGuid"),
    "Color" int,
    "Discriminator" nvarchar(128) NOT NULL
);

CREATE TABLE "Features" (
    "FeatureGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "Name" nvarchar,
    "Description" nvarchar,
    "LayerGuid" uniqueidentifier NOT NULL REFERENCES "Layers" ("LayerGuid") ON DELETE CASCADE,
    "FeatureTypeGuid" uniqueidentifier NOT NULL REFERENCES "FeatureTypes" ("FeatureTypeGuid") ON DELETE CASCADE,
    "ImagePlan" nvarchar,
    "Image3D" nvarchar,
    "InheritanceJSonValue" nvarchar,
    "Discriminator" nvarchar(128) NOT NULL
);

CREATE TABLE "Attributes" (
    "AttributeGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "AttributeTypeGuid" uniqueidentifier NOT NULL REFERENCES "AttributeTypes" ("AttributeTypeGuid") ON DELETE CASCADE,
    "FeatureGuid" uniqueidentifier REFERENCES "Features" ("FeatureGuid") ON DELETE CASCADE,
    "FeatureTypeGuid" uniqueidentifier REFERENCES "FeatureTypes" ("FeatureTypeGuid") ON DELETE CASCADE,
    "ValueDouble" float,
    "ValueString" nvarchar,
    "Discriminator" nvarchar(128) NOT NULL
);

CREATE TABLE "BimLayer" (
    "BimLayerGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "LayerName" nvarchar(255) NOT NULL,
    "Description" nvarchar(255),
    "ClassificationName" nvarchar(255) NOT NULL
);

CREATE TABLE "BimBlock" (
    "BimBlockGuid" uniqueidentifier NOT NULL PRIMARY KEY,
    "BlockName" nvarchar(255) NOT NULL,
    "Description" nvarchar(255),
    "ClassificationName" nvarchar(255) NOT NULL
);
