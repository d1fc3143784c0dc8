-- Item database source (starFD.db), one table per Table class of src/Tables.cs, built into the .db by host/ItemDatabase.cs (no semicolons inside statements).
CREATE TABLE "DressTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "DressTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('dress_1','unlocked',0,0,0,'wardrobeclothes','Party','dress_1','0','none'),
('dress_2','locked',0,0,0,'wardrobeclothes','Party','dress_2','1','dynamite'),
('dress_3','unlocked',0,0,0,'wardrobeclothes','Events','dress_3','0','none'),
('dress_4','locked',0,0,0,'wardrobeclothes','Events','dress_4','0','none'),
('dress_5','unlocked',0,0,0,'wardrobeclothes','Formal','dress_5','0','none'),
('dress_6','locked',0,0,0,'wardrobeclothes','Casual','dress_6','0','none'),
('dress_7','locked',0,0,0,'wardrobeclothes','Party','dress_7','0','none'),
('dress_8','locked',0,0,0,'wardrobeclothes','Events','dress_8','0','none');
CREATE TABLE "TopTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "TopTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('top_1','unlocked',0,0,0,'wardrobeclothes','Casual','top_1','0','none'),
('top_2','locked',0,0,0,'wardrobeclothes','Casual','top_2','0','none'),
('top_3','unlocked',0,0,0,'wardrobeclothes','Formal','top_3','0','none'),
('top_4','locked',0,0,0,'wardrobeclothes','Formal','top_4','1','garage'),
('top_5','unlocked',0,0,0,'wardrobeclothes','Sporty','top_5','0','none'),
('top_6','locked',0,0,0,'wardrobeclothes','Sporty','top_6','0','none'),
('top_7','locked',0,0,0,'wardrobeclothes','Casual','top_7','0','none'),
('top_8','locked',0,0,0,'wardrobeclothes','Formal','top_8','0','none');
CREATE TABLE "PantTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "PantTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('bottom_1','unlocked',0,0,0,'wardrobeclothes','Casual','bottom_1','0','none'),
('bottom_2','locked',0,0,0,'wardrobeclothes','Casual','bottom_2','0','none'),
('bottom_3','unlocked',0,0,0,'wardrobeclothes','Formal','bottom_3','0','none'),
('bottom_4','locked',0,0,0,'wardrobeclothes','Formal','bottom_4','0','none'),
('bottom_5','unlocked',0,0,0,'wardrobeclothes','Sporty','bottom_5','0','none'),
('bottom_6','locked',0,0,0,'wardrobeclothes','Sporty','bottom_6','0','none'),
('bottom_7','locked',0,0,0,'wardrobeclothes','Casual','bottom_7','0','none'),
('bottom_8','locked',0,0,0,'wardrobeclothes','Formal','bottom_8','0','none');
CREATE TABLE "ShoeTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "ShoeTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('shoes_1','unlocked',0,0,0,'wardrobeclothes','Casual','shoes_1','0','none'),
('shoes_2','locked',0,0,0,'wardrobeclothes','Formal','shoes_2','1','nakedzebra'),
('shoes_3','unlocked',0,0,0,'wardrobeclothes','Party','shoes_3','0','none'),
('shoes_4','locked',0,0,0,'wardrobeclothes','Events','shoes_4','0','none'),
('shoes_5','unlocked',0,0,0,'wardrobeclothes','Sporty','shoes_5','0','none'),
('shoes_6','locked',0,0,0,'wardrobeclothes','Beach','shoes_6','0','none'),
('shoes_7','locked',0,0,0,'wardrobeclothes','Casual','shoes_7','0','none'),
('shoes_8','locked',0,0,0,'wardrobeclothes','Party','shoes_8','0','none');
CREATE TABLE "BagTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "BagTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('bag_1','unlocked',0,0,0,'wardrobeclothes','Casual','bag_1','0','none'),
('bag_2','locked',0,0,0,'wardrobeclothes','Formal','bag_2','0','none'),
('bag_3','unlocked',0,0,0,'wardrobeclothes','Party','bag_3','0','none'),
('bag_4','locked',0,0,0,'wardrobeclothes','Events','bag_4','0','none'),
('bag_5','unlocked',0,0,0,'wardrobeclothes','Beach','bag_5','0','none'),
('bag_6','locked',0,0,0,'wardrobeclothes','Casual','bag_6','0','none'),
('bag_7','locked',0,0,0,'wardrobeclothes','Formal','bag_7','0','none'),
('bag_8','locked',0,0,0,'wardrobeclothes','Beach','bag_8','0','none');
CREATE TABLE "HairTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "HairTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('hair_1','unlocked',0,0,0,'wardrobeclothes','Casual','hair_1','0','none'),
('hair_2','locked',0,0,0,'wardrobeclothes','Formal','hair_2','0','none'),
('hair_3','unlocked',0,0,0,'wardrobeclothes','Party','hair_3','0','none'),
('hair_4','locked',0,0,0,'wardrobeclothes','Events','hair_4','0','none'),
('hair_5','unlocked',0,0,0,'wardrobeclothes','Sporty','hair_5','0','none'),
('hair_6','locked',0,0,0,'wardrobeclothes','Beach','hair_6','0','none'),
('hair_7','locked',0,0,0,'wardrobeclothes','Casual','hair_7','0','none'),
('hair_8','locked',0,0,0,'wardrobeclothes','Party','hair_8','0','none');
CREATE TABLE "AccTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "AccTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('accessory_1','unlocked',0,0,0,'wardrobeclothes','Beach','accessory_1','0','none'),
('accessory_2','locked',0,0,0,'wardrobeclothes','Beach','accessory_2','0','none'),
('accessory_3','unlocked',0,0,0,'wardrobeclothes','Sporty','accessory_3','0','none'),
('accessory_4','locked',0,0,0,'wardrobeclothes','Sporty','accessory_4','0','none'),
('accessory_5','unlocked',0,0,0,'wardrobeclothes','Party','accessory_5','0','none'),
('accessory_6','locked',0,0,0,'wardrobeclothes','Party','accessory_6','0','none'),
('accessory_7','locked',0,0,0,'wardrobeclothes','Beach','accessory_7','0','none'),
('accessory_8','locked',0,0,0,'wardrobeclothes','Party','accessory_8','0','none');
CREATE TABLE "BeachTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "BeachTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('swim_1','unlocked',0,0,0,'wardrobeclothes','Beach','swim_1','0','none'),
('swim_2','locked',0,0,0,'wardrobeclothes','Beach','swim_2','0','none'),
('swim_3','unlocked',0,0,0,'wardrobeclothes','Beach','swim_3','0','none'),
('swim_4','locked',0,0,0,'wardrobeclothes','Beach','swim_4','0','none'),
('swim_5','unlocked',0,0,0,'wardrobeclothes','Casual','swim_5','0','none'),
('swim_6','locked',0,0,0,'wardrobeclothes','Party','swim_6','0','none'),
('swim_7','locked',0,0,0,'wardrobeclothes','Beach','swim_7','0','none'),
('swim_8','locked',0,0,0,'wardrobeclothes','Beach','swim_8','0','none');
CREATE TABLE "JewelleryTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "JewelleryTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('jewellery_1','unlocked',0,0,0,'wardrobeclothes','Formal','jewellery_1','0','none'),
('jewellery_2','locked',0,0,0,'wardrobeclothes','Formal','jewellery_2','0','none'),
('jewellery_3','unlocked',0,0,0,'wardrobeclothes','Party','jewellery_3','0','none'),
('jewellery_4','locked',0,0,0,'wardrobeclothes','Party','jewellery_4','0','none'),
('jewellery_5','unlocked',0,0,0,'wardrobeclothes','Events','jewellery_5','0','none'),
('jewellery_6','locked',0,0,0,'wardrobeclothes','Events','jewellery_6','0','none'),
('jewellery_7','locked',0,0,0,'wardrobeclothes','Party','jewellery_7','0','none'),
('jewellery_8','locked',0,0,0,'wardrobeclothes','Events','jewellery_8','0','none');
CREATE TABLE "PropTable" ("label" varchar primary key not null, "lockState" varchar, "score" integer, "colorOptions" integer, "frameNum" integer, "itemType" varchar, "category" varchar, "scoreMap" varchar, "IsBranded" varchar, "BrandName" varchar);
INSERT INTO "PropTable" ("label","lockState","score","colorOptions","frameNum","itemType","category","scoreMap","IsBranded","BrandName") VALUES
('prop_1','unlocked',0,0,0,'wardrobeclothes','Casual','prop_1','0','none'),
('prop_2','locked',0,0,0,'wardrobeclothes','Casual','prop_2','0','none'),
('prop_3','unlocked',0,0,0,'wardrobeclothes','Casual','prop_3','0','none'),
('prop_4','locked',0,0,0,'wardrobeclothes','Casual','prop_4','0','none'),
('prop_5','unlocked',0,0,0,'wardrobeclothes','Casual','prop_5','0','none'),
('prop_6','locked',0,0,0,'wardrobeclothes','Casual','prop_6','0','none'),
('prop_7','locked',0,0,0,'wardrobeclothes','Casual','prop_7','0','none'),
('prop_8','locked',0,0,0,'wardrobeclothes','Casual','prop_8','0','none');
CREATE TABLE "OfflineContest" ("id" integer, "eventId" varchar primary key not null, "satus" varchar, "output" integer, "itemId" integer, "timeStamp" integer, "score" varchar, "itemType" varchar);
